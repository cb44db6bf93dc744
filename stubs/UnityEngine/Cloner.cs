// Stand-in for the game engine (UnityEngine): Instantiate, cloning a whole hierarchy as the engine
// does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        // New objects and component instances (their field initializers run), then the serialized
        // fields copied, with references into the original hierarchy pointed at the clone.
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original is Component oc ? oc.gameObject : (GameObject)original;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = Create(source, null, map);
            foreach (KeyValuePair<Object, Object> pair in map)
            {
                if (pair.Key is MonoBehaviour) CopyFields(pair.Key, pair.Value, pair.Key.GetType(), map);
                else if (pair.Key is Component c) ((Component)pair.Value).CopyFrom(c);
            }
            copy.name = source.name + "(Clone)";
            copy.transform.localPosition = position ?? source.transform.position;
            copy.transform.localRotation = rotation ?? source.transform.rotation;
            Engine.Wake(copy);
            return original is Component ? map[original] : copy;
        }

        static GameObject Create(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            if (!source.activeSelf) copy.SetActive(false);
            map[source] = copy;
            map[source.transform] = copy.transform;
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            foreach (Component c in source.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                copy.Attach(n);
                Physics2D.Register(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
                Create(child.gameObject, copy.transform, map);
            return copy;
        }

        static readonly object Skip = new object();

        static void CopyFields(object from, object to, Type type, Dictionary<Object, Object> map)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Only public, non-readonly fields without NonSerialized are copied. Unity
                    // also copies private fields marked SerializeField, but here such fields keep
                    // the values their initializers gave them in the clone.
                    bool serialized = f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute)) && !f.IsInitOnly;
                    if (!serialized) continue;
                    object value = Copy(f.GetValue(from), map);
                    if (value != Skip) f.SetValue(to, value);
                }
            }
        }

        static object Copy(object value, Dictionary<Object, Object> map)
        {
            if (value == null) return null;
            if (value is Object o) return map.TryGetValue(o, out Object mapped) ? mapped : o;
            Type t = value.GetType();
            if (t.IsValueType || value is string) return value;
            if (value is Array a)
            {
                Array n = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = Copy(a.GetValue(i), map);
                    if (e != Skip) n.SetValue(e, i);
                }
                return n;
            }
            if (value is IList list && t.IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(t);
                foreach (object e in list) n.Add(Copy(e, map));
                return n;
            }
            if (t.IsDefined(typeof(SerializableAttribute)) && t.GetConstructor(Type.EmptyTypes) != null && t.Namespace != "UnityEngine")
            {
                object n = Activator.CreateInstance(t);
                CopyFields(value, n, t, map);
                return n;
            }
            return t.Namespace == "UnityEngine" ? value : Skip;
        }
    }
}
