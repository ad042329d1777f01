// Stand-in for Unity's UnityEngine.GameObject (engine not rebuilt): active state, tag, layer and component list.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>An object in the scene: a Transform plus a list of components.</summary>
    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        internal bool asset;
        internal bool visible;
        private bool _active = true;

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            this.name = name;
            // Every object here gets a RectTransform, unlike Unity, where a new GameObject gets a
            // plain Transform and only UI objects carry a RectTransform.
            transform = new RectTransform();
            transform.gameObject = this;
            components.Add(transform);
            EngineLoop.Register(this);
        }

        public Transform transform { get; }

        public GameObject gameObject => this;

        public string tag { get; set; } = "Untagged";

        public int layer { get; set; }

        public bool activeSelf => _active;

        public bool activeInHierarchy => _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (_active == value)
            {
                return;
            }
            bool before = EngineLoop.Running(this);
            _active = value;
            EngineLoop.ActiveChanged(this, before);
        }

        internal void SetActiveSilently(bool value) => _active = value;

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type) => EngineLoop.AddComponent(this, type);

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));

        public Component GetComponent(Type type) => components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            List<T> all = Collect<T>(includeInactive, false);
            return all.Count > 0 ? all[0] : default;
        }

        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);

        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(includeInactive, true).ToArray();

        public T GetComponentInParent<T>()
        {
            for (Transform t = transform; t != null; t = t.parent)
            {
                T c = t.gameObject.GetComponent<T>();
                if (c != null && t.gameObject.activeInHierarchy)
                {
                    return c;
                }
            }
            return default;
        }

        private List<T> Collect<T>(bool includeInactive, bool all)
        {
            List<T> list = new List<T>();
            Walk(this, list, includeInactive, all);
            return list;
        }

        private static void Walk<T>(GameObject go, List<T> list, bool includeInactive, bool all)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            foreach (Component c in go.components)
            {
                if (c is T t && !c.destroyed)
                {
                    list.Add(t);
                    if (!all)
                    {
                        return;
                    }
                }
            }
            foreach (Transform child in go.transform)
            {
                Walk(child.gameObject, list, includeInactive, all);
                if (!all && list.Count > 0)
                {
                    return;
                }
            }
        }
    }
}
