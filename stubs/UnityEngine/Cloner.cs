// Stand-in for Unity's Instantiate, written for this project: clones a whole hierarchy with every
// component's serialized fields; references to objects inside the original hierarchy (also in
// arrays, lists and [Serializable] classes or structs) point to the clone's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class Cloner
    {
        internal static Object Instantiate(Object original)
        {
            if (original is GameObject go) return CloneRoot(go);
            if (original is Component c)
            {
                GameObject copy = CloneRoot(c.gameObject);
                return copy.components[c.gameObject.components.IndexOf(c)];
            }
            // Only a GameObject or a component is cloned here, and any other object throws;
            // Unity's Instantiate also copies other objects, such as a ScriptableObject.
            throw new ArgumentException("Cannot instantiate " + original);
        }

        static GameObject CloneRoot(GameObject original)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CloneHierarchy(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map)
                if (pair.Key is Component from) CopyFields(from, (Component)pair.Value, map);
            if (copy.activeInHierarchy) foreach (GameObject g in Hierarchy(copy)) if (g.activeInHierarchy) Host.Activate(g);
            return copy;
        }

        static List<GameObject> Hierarchy(GameObject root)
        {
            List<GameObject> list = new List<GameObject>();
            root.transform.CollectHierarchy(list);
            return list;
        }

        static GameObject CloneHierarchy(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            bool rect = original.transform is RectTransform;
            GameObject copy = rect ? new GameObject(original.name, typeof(RectTransform)) : new GameObject(original.name);
            copy.activeSelfValue = original.activeSelfValue;
            copy.tag = original.tag;
            map[original] = copy;
            map[original.transform] = copy.transform;
            if (parent != null) { copy.transform.parentValue = parent; parent.children.Add(copy.transform); }
            for (int i = 1; i < original.components.Count; i++)
            {
                Component c = (Component)Activator.CreateInstance(original.components[i].GetType());
                c.gameObject = copy;
                copy.components.Add(c);
                map[original.components[i]] = c;
            }
            foreach (Transform child in original.transform.children) CloneHierarchy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            bool engine = from.GetType().Assembly == typeof(Object).Assembly;
            if (from is Behaviour b) ((Behaviour)to).enabledValue = b.enabledValue;
            for (Type t = from.GetType(); t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                bool engineType = t.Assembly == typeof(Object).Assembly;
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly && !engineType || f.Name == "parentValue") continue;
                    if (engine || engineType)
                    {
                        if (f.IsInitOnly || (!f.FieldType.IsValueType && !JsonUtility.IsSerializable(f.FieldType))) continue;
                    }
                    else if ((!f.IsPublic && f.GetCustomAttribute<SerializeField>() == null) || f.IsNotSerialized || !JsonUtility.IsSerializable(f.FieldType)) continue;
                    f.SetValue(to, Copy(f.GetValue(from), map, 0));
                }
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map, int depth)
        {
            if (value == null || depth > 7) return value;
            if (value is Object o)
            {
                Object mapped;
                return map.TryGetValue(o, out mapped) ? mapped : o;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string) return value;
            if (value is Array array)
            {
                Array result = Array.CreateInstance(t.GetElementType(), array.Length);
                for (int i = 0; i < array.Length; i++) result.SetValue(Copy(array.GetValue(i), map, depth + 1), i);
                return result;
            }
            if (value is IList list)
            {
                IList result = (IList)Activator.CreateInstance(t);
                foreach (object item in list) result.Add(Copy(item, map, depth + 1));
                return result;
            }
            if (!JsonUtility.IsSerializable(t)) return null;
            object copy = t.IsValueType ? value : RuntimeHelpers.GetUninitializedObject(t);
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                f.SetValue(copy, Copy(f.GetValue(value), map, depth + 1));
            return copy;
        }
    }
}
