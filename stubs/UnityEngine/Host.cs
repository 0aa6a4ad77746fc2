// Stand-in for the engine's player loop, written for this project. Host is the host side: it
// registers and loads scenes (built by code, as the engine would load them), runs frames, sends
// the life-cycle messages, runs coroutines and physics, and takes the mouse and keys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static readonly Dictionary<int, Action> scenes = new Dictionary<int, Action>();
        static readonly Dictionary<string, MethodInfo> methodCache = new Dictionary<string, MethodInfo>();
        static int building;
        static bool inFrame;
        internal static AsyncOperation pendingLoad;

        /// <summary>Set by Application.Quit.</summary>
        public static bool quitRequested;
        public static int activeSceneIndex = -1;

        internal static void Register(GameObject go) { objects.Add(go); }
        internal static List<GameObject> Objects() { objects.RemoveAll(o => o.destroyed); return new List<GameObject>(objects); }
        /// <summary>The live objects (or all scene objects, inactive ones too), in creation order.</summary>
        public static IEnumerable<GameObject> AllObjects(bool includeInactive = false)
        {
            return Objects().Where(o => includeInactive ? !o.transform.root.gameObject.isAsset : o.activeInHierarchy);
        }

        #region Scenes
        public static void RegisterScene(int buildIndex, Action build)
        {
            scenes[buildIndex] = build;
        }

        /// <summary>Unloads the current scene (all objects not kept by DontDestroyOnLoad), then
        /// builds the scene with this index and wakes its objects.</summary>
        public static void LoadScene(int index)
        {
            if (!scenes.ContainsKey(index)) throw new ArgumentException("Scene " + index + " is not registered");
            foreach (GameObject go in Objects())
                if (!go.transform.root.gameObject.keepOnLoad) DestroyNow(go);
            // The unloaded handlers get a new Scene value, not one describing the scene that was
            // unloaded, which is what Unity passes them.
            if (activeSceneIndex >= 0) SceneManager.RaiseUnloaded(new Scene());
            activeSceneIndex = index;
            Build(scenes[index]);
        }

        /// <summary>Builds objects with no messages sent, then wakes them in creation order, as a
        /// scene load does. Prefabs made inside stay asleep.</summary>
        public static void Build(Action build)
        {
            HashSet<GameObject> before = new HashSet<GameObject>(objects);
            building++;
            try { build(); }
            finally { building--; }
            foreach (GameObject go in objects.Where(o => !before.Contains(o)).ToList())
                if (!go.destroyed && go.activeInHierarchy && !go.awoken) Activate(go);
        }

        /// <summary>Marks an object as an asset (a prefab): it is never live and gets no messages,
        /// and Instantiate makes live copies of it.</summary>
        public static GameObject MakePrefab(GameObject go)
        {
            go.isAsset = true;
            go.keepOnLoad = false;
            return go;
        }

        /// <summary>Unloads the scene, then destroys every object, the kept ones too: a fresh start.</summary>
        public static void Reset()
        {
            if (activeSceneIndex >= 0) SceneManager.RaiseUnloaded(new Scene());
            foreach (GameObject go in Objects()) DestroyNow(go);
            SceneManager.ClearHandlers();
            activeSceneIndex = -1;
            objects.Clear();
            coroutines.Clear();
            destroyQueue.Clear();
            pendingLoad = null;
            quitRequested = false;
            Time.Reset();
            Input.Reset();
            Application.requests.Clear();
            AndroidJavaObject.created.Clear();
            Social.Reset();
        }
        #endregion

        #region Frames and input
        public static void SetMouse(Vector2 screenPosition, bool held) { Input.pendingMouse = screenPosition; Input.pendingHeld = held; }
        public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

        /// <summary>Runs one frame: Start, physics, Update, coroutines, end of frame, destroys and
        /// a scene activation that was allowed.</summary>
        public static void Frame(float deltaTime)
        {
            inFrame = true;
            Time.Advance(deltaTime);
            Input.NextFrame();
            List<MonoBehaviour> live = LiveBehaviours();
            foreach (MonoBehaviour mb in live)
                if (!mb.started && mb.isActiveAndEnabled) { mb.started = true; Send(mb, "Start"); }
            Physics2D.Step(Time.deltaTime);
            foreach (MonoBehaviour mb in LiveBehaviours())
                if (mb.started && mb.isActiveAndEnabled) Send(mb, "Update");
            RunCoroutines(false);
            RunCoroutines(true);
            inFrame = false;
            FlushDestroys();
            if (pendingLoad != null)
            {
                AsyncOperation op = pendingLoad;
                if (op.progress < 0.9f) op.progress = 0.9f;
                else if (op.allowSceneActivation)
                {
                    pendingLoad = null;
                    LoadScene(op.sceneIndex);
                    op.progress = 1f;
                }
            }
        }

        static List<MonoBehaviour> LiveBehaviours()
        {
            List<MonoBehaviour> list = new List<MonoBehaviour>();
            foreach (GameObject go in Objects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                    if (c is MonoBehaviour mb && !mb.destroyed) list.Add(mb);
            }
            return list;
        }
        #endregion

        #region Messages
        static MethodInfo Find(Type type, string message, int argCount)
        {
            string key = type.FullName + ":" + message + ":" + argCount;
            MethodInfo found;
            if (methodCache.TryGetValue(key, out found)) return found;
            for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                // Only a method with exactly argCount parameters is found. Unity also calls some
                // messages, such as OnCollisionEnter2D, when they are declared with no parameter.
                found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == argCount);
                if (found != null) break;
            }
            methodCache[key] = found;
            return found;
        }

        /// <summary>Calls a message on one behaviour, if its type has one by that name.</summary>
        public static void Send(MonoBehaviour mb, string message, params object[] args)
        {
            MethodInfo m = Find(mb.GetType(), message, args.Length);
            if (m == null) return;
            // An exception thrown by a message is rethrown here and ends the frame; Unity logs it
            // and carries on with the other behaviours.
            try { m.Invoke(mb, args); }
            catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
        }

        /// <summary>Calls a message on every enabled behaviour of a live object.</summary>
        public static void SendToObject(GameObject go, string message, params object[] args)
        {
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.isActiveAndEnabled) Send(mb, message, args);
        }

        internal static void Activate(GameObject go)
        {
            if (building > 0) return;
            go.awoken = true;
            foreach (Component c in go.components.ToList())
            {
                if (!(c is MonoBehaviour mb) || mb.destroyed || !go.activeInHierarchy) continue;
                if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
                if (mb.enabledValue && !mb.onEnableSent && go.activeInHierarchy) { mb.onEnableSent = true; Send(mb, "OnEnable"); }
            }
        }

        internal static void Deactivate(GameObject go)
        {
            if (building > 0) return;
            foreach (Component c in go.components.ToList())
                if (c is MonoBehaviour mb && mb.onEnableSent) { mb.onEnableSent = false; Send(mb, "OnDisable"); }
            foreach (Coroutine co in coroutines)
                if (co.owner.gameObject == go) co.stopped = true;
        }

        internal static void ComponentAdded(GameObject go, Component c)
        {
            if (building > 0 || !go.activeInHierarchy || !(c is MonoBehaviour)) return;
            go.awoken = true;
            MonoBehaviour mb = (MonoBehaviour)c;
            mb.awoken = true;
            Send(mb, "Awake");
            if (mb.enabledValue && !mb.destroyed && go.activeInHierarchy) { mb.onEnableSent = true; Send(mb, "OnEnable"); }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb == null || building > 0 || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
            if (mb.enabledValue && !mb.onEnableSent) { mb.onEnableSent = true; Send(mb, "OnEnable"); }
            else if (!mb.enabledValue && mb.onEnableSent) { mb.onEnableSent = false; Send(mb, "OnDisable"); }
        }
        #endregion

        #region Destroy
        internal static void QueueDestroy(Object obj)
        {
            if (ReferenceEquals(obj, null)) return;
            // Outside Frame the object is destroyed at once, while Unity's Destroy always waits
            // until the end of the current update loop.
            if (inFrame) destroyQueue.Add(obj); else DestroyNow(obj);
        }

        static void FlushDestroys()
        {
            List<Object> list = new List<Object>(destroyQueue);
            destroyQueue.Clear();
            foreach (Object o in list) DestroyNow(o);
        }

        internal static void DestroyNow(Object obj)
        {
            if (ReferenceEquals(obj, null) || obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.activeInHierarchy) Deactivate(go);
                foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
                foreach (Component c in go.components.ToList())
                {
                    if (c is MonoBehaviour mb && mb.awoken) Send(mb, "OnDestroy");
                    c.destroyed = true;
                }
                go.destroyed = true;
                if (go.transform.parentValue != null) go.transform.parentValue.children.Remove(go.transform);
                foreach (Coroutine co in coroutines) if (co.owner.gameObject == go) co.stopped = true;
            }
            else if (obj is Component c)
            {
                if (c is MonoBehaviour mb)
                {
                    if (mb.onEnableSent) { mb.onEnableSent = false; Send(mb, "OnDisable"); }
                    if (mb.awoken) Send(mb, "OnDestroy");
                    StopCoroutines(mb);
                }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        #endregion

        #region Coroutines
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { owner = owner };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner)
        {
            foreach (Coroutine co in coroutines) if (co.owner == owner) co.stopped = true;
        }

        static void Step(Coroutine co)
        {
            while (co.stack.Count > 0)
            {
                co.lastStepFrame = Time.frameCount;
                IEnumerator top = co.stack.Peek();
                if (!top.MoveNext()) { co.stack.Pop(); continue; }
                object y = top.Current;
                co.endOfFrame = y is WaitForEndOfFrame;
                co.waitUntil = y is WaitForSeconds w ? Time.time + w.seconds : 0;
                if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
                return;
            }
            co.done = true;
        }

        static void RunCoroutines(bool endOfFrame)
        {
            foreach (Coroutine co in coroutines.ToList())
            {
                if (co.stopped || co.done || co.endOfFrame != endOfFrame) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { co.stopped = true; continue; }
                if (co.waitUntil > Time.time || (!endOfFrame && co.lastStepFrame == Time.frameCount)) continue;
                Step(co);
            }
            coroutines.RemoveAll(c => c.stopped || c.done);
        }
        #endregion
    }
}
