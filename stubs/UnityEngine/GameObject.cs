// Stand-in for the Unity engine (GameObject, Component, Transform, RectTransform): not Unity's code, only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal readonly RectTransform rect;
        public string tag = "Untagged";
        public bool activeSelf { get; internal set; } = true;

        /// <summary>
        /// Every object here starts with a RectTransform, while Unity gives a new GameObject a
        /// plain Transform.
        /// </summary>
        public GameObject(string name = "GameObject")
        {
            this.name = name;
            rect = (RectTransform)AttachComponent(typeof(RectTransform));
            Host.objects.Add(this);
        }

        public Transform transform => rect;
        public GameObject gameObject => this;

        public bool activeInHierarchy => activeSelf && (rect.parent == null || rect.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Turning an object on or off sends no OnEnable or OnDisable here, unlike Unity;
        /// activation only delivers pending Awake calls.
        /// </summary>
        public void SetActive(bool value)
        {
            activeSelf = value;
            if (value) Host.Activate(this);
        }

        internal Component AttachComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.owner = this;
            components.Add(component);
            return component;
        }

        public Component AddComponent(Type type)
        {
            Component component = AttachComponent(type);
            Serialization.InitDefaults(component, 0);
            Host.Activate(this);
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t) return t;
            }
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            T[] found = GetComponentsInChildren<T>();
            return found.Length > 0 ? found[0] : default;
        }

        public T[] GetComponentsInChildren<T>()
        {
            // The object itself is always searched; its children only when they are active.
            var found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t) found.Add(t);
            }
            if (activeInHierarchy)
            {
                foreach (Transform child in rect.children) Collect(child.gameObject, found);
            }
            return found.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> found)
        {
            if (!go.activeSelf) return;
            foreach (Component c in go.components)
            {
                if (c is T t) found.Add(t);
            }
            foreach (Transform child in go.rect.children) Collect(child.gameObject, found);
        }

        public bool TryGetComponent<T>(out T component)
        {
            component = GetComponent<T>();
            return component != null;
        }

        // Active objects only, the first made first.
        public static GameObject Find(string name)
        {
            foreach (GameObject go in Host.objects)
            {
                if (go.name == name && go.activeInHierarchy) return go;
            }
            return null;
        }

        /// <summary>
        /// An unknown tag yields an empty array here; Unity throws for a tag missing from the Tag
        /// Manager.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            return Host.objects.FindAll(go => go.tag == tag && go.activeInHierarchy).ToArray();
        }
    }

    public class Component : Object
    {
        internal GameObject owner;

        public GameObject gameObject => owner;
        public Transform transform => owner.transform;
        public override string name { get { return owner.name; } set { owner.name = value; } }

        public T GetComponent<T>() => owner.GetComponent<T>();
        public T GetComponentInChildren<T>() => owner.GetComponentInChildren<T>();
        public T[] GetComponentsInChildren<T>() => owner.GetComponentsInChildren<T>();
        public bool TryGetComponent<T>(out T component) => owner.TryGetComponent(out component);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localScale = new Vector3(1, 1, 1);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Attach(value);
                Host.Activate(owner);
            }
        }

        internal void Attach(Transform value)
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }

        public Transform root => parentTransform == null ? this : parentTransform.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
