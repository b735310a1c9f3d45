// Stand-in for the Unity engine (UnityEngine.Object): not Unity's code, only what the game's scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Gives engine objects Unity's fake-null equality, in which a destroyed object equals null.
    /// Copies a hierarchy for Instantiate by cloning each GameObject and component, then copying
    /// serialized fields so that references into the copied tree point at the copies. ToString
    /// gives the bare name here, where Unity appends the type in parentheses.
    /// </summary>
    public class Object
    {
        string objectName = "";
        internal bool destroyed;
        // Resources path of an asset loaded by Resources; JsonUtility writes references as this path.
        internal string resourcePath;

        public virtual string name { get { return objectName; } set { objectName = value; } }

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && IsNull(this);
        public override int GetHashCode() => RuntimeHelpers.GetHashCode(this);
        public override string ToString() => name;

        // Takes effect at the end of the frame.
        public static void Destroy(Object obj)
        {
            if (!IsNull(obj) && !Host.toDestroy.Contains(obj)) Host.toDestroy.Add(obj);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : target as GameObject;
            Host.persistent.Add(go.transform.root.gameObject);
        }

        public static T Instantiate<T>(T original) where T : Object => Instantiate(original, null);
        /// <summary>
        /// Position and rotation are ignored in this stub, while Unity places the copy at them.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Instantiate(original, null);

        public static T Instantiate<T>(T original, Transform parent) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, map);
            clone.name = source.name + "(Clone)";
            foreach (var pair in map)
            {
                if (pair.Key is Transform || !(pair.Key is Component)) continue;
                foreach (FieldInfo f in Serialization.Fields(pair.Key.GetType()))
                {
                    f.SetValue(pair.Value, Serialization.CloneValue(f.GetValue(pair.Key), map));
                }
            }
            clone.transform.parent = parent;
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map)
        {
            var clone = new GameObject(source.name);
            clone.tag = source.tag;
            clone.activeSelf = source.activeSelf;
            map[source] = clone;
            map[source.transform] = clone.transform;
            clone.rect.sizeDelta = source.rect.sizeDelta;
            clone.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components)
            {
                if (c is Transform) continue;
                map[c] = clone.AttachComponent(c.GetType());
            }
            foreach (Transform child in source.transform.children)
            {
                CloneTree(child.gameObject, map).transform.Attach(clone.transform);
            }
            return clone;
        }
    }

    public class ScriptableObject : Object
    {
        public static ScriptableObject CreateInstance(Type type)
        {
            var obj = (ScriptableObject)Activator.CreateInstance(type);
            Serialization.InitDefaults(obj, 0);
            return obj;
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
    }

    public class Sprite : Object
    {
    }
}
