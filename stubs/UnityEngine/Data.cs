// Stand-in for Unity's data services, written for this project: PlayerPrefs kept in a file under
// Application.persistentDataPath, Resources read from Assets/Resources under the current
// directory, JsonUtility over Newtonsoft.Json with Unity's field rules, and the Android Java
// bridge, which only records the calls made on it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints;
        static string loadedFrom;

        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }

        static Dictionary<string, int> Data
        {
            get
            {
                string path = FilePath;
                if (ints == null || loadedFrom != path)
                {
                    loadedFrom = path;
                    ints = File.Exists(path) ? JsonConvert.DeserializeObject<Dictionary<string, int>>(File.ReadAllText(path)) : new Dictionary<string, int>();
                }
                return ints;
            }
        }

        public static int GetInt(string key, int defaultValue = 0) { int v; return Data.TryGetValue(key, out v) ? v : defaultValue; }
        /// <summary>
        /// Each SetInt and DeleteAll writes the file at once, while Unity keeps changes in memory
        /// until Save is called or the application quits.
        /// </summary>
        public static void SetInt(string key, int value) { Data[key] = value; Save(); }
        public static void DeleteAll() { Data.Clear(); Save(); }
        public static void Save() { File.WriteAllText(FilePath, JsonConvert.SerializeObject(Data)); }
    }

    public static class Resources
    {
        class Entry { public Object asset; public string content; }
        static readonly Dictionary<string, Entry> cache = new Dictionary<string, Entry>();

        public static string Root { get { return Path.Combine(Directory.GetCurrentDirectory(), "Assets", "Resources"); } }

        /// <summary>A TextAsset from path.txt, a ScriptableObject from path.json; the same object
        /// for the same path (read again in place when the file changed), null when missing.</summary>
        public static T Load<T>(string path) where T : Object
        {
            bool text = typeof(TextAsset).IsAssignableFrom(typeof(T));
            // Unity loads assets that were imported into the build. Here a TextAsset is read only
            // from a .txt file, and any other type is made with ScriptableObject.CreateInstance
            // and filled from a .json file.
            string file = Path.Combine(Root, path + (text ? ".txt" : ".json"));
            if (!File.Exists(file)) return null;
            string content = File.ReadAllText(file);
            string key = typeof(T).FullName + ":" + path;
            Entry e;
            // The file is read again on every call, and a changed file refills the cached object
            // in place; Unity returns the loaded asset as it is.
            if (cache.TryGetValue(key, out e) && e.content == content && e.asset) return (T)e.asset;
            if (e == null || !e.asset)
            {
                e = new Entry();
                e.asset = text ? (Object)new TextAsset(content) : ScriptableObject.CreateInstance(typeof(T));
                e.asset.name = Path.GetFileName(path);
                cache[key] = e;
            }
            if (text) ((TextAsset)e.asset).content = content;
            else JsonUtility.FromJsonOverwrite(content, e.asset);
            e.content = content;
            return (T)e.asset;
        }
    }

    public static class JsonUtility
    {
        class UnityFieldsResolver : DefaultContractResolver
        {
            protected override List<MemberInfo> GetSerializableMembers(Type type)
            {
                return SerializedFields(type).Cast<MemberInfo>().ToList();
            }
            protected override JsonProperty CreateProperty(MemberInfo member, MemberSerialization ms)
            {
                JsonProperty p = base.CreateProperty(member, ms);
                p.Readable = p.Writable = true;
                return p;
            }
            protected override JsonObjectContract CreateObjectContract(Type type)
            {
                JsonObjectContract c = base.CreateObjectContract(type);
                if (!type.IsValueType && type.GetConstructor(Type.EmptyTypes) == null)
                {
                    c.DefaultCreator = () => RuntimeHelpers.GetUninitializedObject(type);
                    c.OverrideCreator = null;
                    c.CreatorParameters.Clear();
                }
                return c;
            }
        }

        static readonly JsonSerializerSettings settings = new JsonSerializerSettings
        {
            ContractResolver = new UnityFieldsResolver(),
            ObjectCreationHandling = ObjectCreationHandling.Replace,
            Formatting = Formatting.None,
        };

        /// <summary>Public fields and [SerializeField] ones, as Unity's serializer takes them;
        /// fields of engine objects other than the one being written are left out.</summary>
        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            List<FieldInfo> result = new List<FieldInfo>();
            for (Type t = type; t != null && t != typeof(object) && t != typeof(Object) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                // Base class fields come first, each class's in declaration order.
                result.InsertRange(0, t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                    .Where(f => !f.IsInitOnly && !f.IsNotSerialized && (f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && IsSerializable(f.FieldType)));
            }
            return result;
        }

        internal static bool IsSerializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return true;
            if (typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && IsSerializable(t.GetElementType());
            // A list or array whose elements are themselves lists or arrays passes this check,
            // though Unity's serializer does not support such nested collections.
            if (t.IsGenericType) return t.GetGenericTypeDefinition() == typeof(List<>) && IsSerializable(t.GetGenericArguments()[0]);
            if (typeof(Delegate).IsAssignableFrom(t)) return false;
            if (t.Namespace == "UnityEngine" && t.IsValueType) return true;
            return t.IsSerializable;
        }

        public static string ToJson(object obj)
        {
            return JsonConvert.SerializeObject(obj, settings);
        }

        public static void FromJsonOverwrite(string json, object target)
        {
            JsonConvert.PopulateObject(json, target, settings);
            FillNulls(target, 0);
        }

        /// <summary>Leaves no List, array or [Serializable] class field null, as Unity does.</summary>
        internal static void FillNulls(object o, int depth)
        {
            if (o == null || depth > 7) return;
            if (o is IList list && !(o is Array && o.GetType().GetElementType().IsPrimitive))
            {
                foreach (object item in list) if (item != null && !(item is Object)) FillNulls(item, depth + 1);
                return;
            }
            foreach (FieldInfo f in SerializedFields(o.GetType()))
            {
                Type t = f.FieldType;
                if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t) || t.Namespace == "UnityEngine") continue;
                object v = f.GetValue(o);
                if (v == null)
                {
                    if (t.IsArray) v = Array.CreateInstance(t.GetElementType(), 0);
                    else if (t.IsGenericType) v = Activator.CreateInstance(t);
                    else if (!t.IsValueType) v = t.GetConstructor(Type.EmptyTypes) != null ? Activator.CreateInstance(t) : RuntimeHelpers.GetUninitializedObject(t);
                    if (v != null) f.SetValue(o, v);
                }
                if (v != null && !t.IsValueType) FillNulls(v, depth + 1);
            }
        }
    }

    /// <summary>Records every call made on it (and on what its calls return), as the share intent
    /// is built; nothing reaches a device.</summary>
    public class AndroidJavaObject : IDisposable
    {
        public static readonly List<AndroidJavaObject> created = new List<AndroidJavaObject>();
        public readonly string className;
        public readonly List<KeyValuePair<string, object[]>> calls = new List<KeyValuePair<string, object[]>>();

        /// <summary>
        /// The constructor arguments are ignored and no Java object is made, whereas Unity's
        /// AndroidJavaObject passes them to the Java constructor.
        /// </summary>
        public AndroidJavaObject(string className, params object[] args)
        {
            this.className = className;
            created.Add(this);
        }

        public void Call(string methodName, params object[] args) { Record(methodName, args); }
        public T Call<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public T CallStatic<T>(string methodName, params object[] args) { Record(methodName, args); return Result<T>(methodName); }
        public T GetStatic<T>(string fieldName)
        {
            // A string static field gives the class name and field name joined by a dot, not the
            // value of the Java field.
            if (typeof(T) == typeof(string)) return (T)(object)(className + "." + fieldName);
            return Result<T>(fieldName);
        }

        void Record(string method, object[] args)
        {
            calls.Add(new KeyValuePair<string, object[]>(method, args));
            Debug.Log("[Android] " + className + "." + method + "(" + string.Join(", ", args.Select(a => a is AndroidJavaObject j ? j.className : a)) + ")");
        }

        T Result<T>(string name)
        {
            if (typeof(AndroidJavaObject).IsAssignableFrom(typeof(T)))
                return (T)(object)(name.StartsWith("set") || name.StartsWith("put") ? this : new AndroidJavaObject(className + "." + name));
            return default(T);
        }

        /// <summary>
        /// Disposing does nothing here, whereas Unity's Dispose releases the Java reference.
        /// </summary>
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
