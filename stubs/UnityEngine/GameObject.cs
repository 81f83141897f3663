// Stand-in for UnityEngine.GameObject: name, tag, layer, active state, its components and the
// engine-wide lookups by name, path and tag over active objects.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool activeFlag = true;
        internal bool kept;
        readonly Transform trans;

        /// <summary>
        /// Any string is accepted as a tag in this stub, while Unity throws when an object is given
        /// a tag that is not defined.
        /// </summary>
        public string tag = "Untagged";
        /// <summary>
        /// Any int is accepted as the layer in this stub, while Unity allows only 0 to 31 and logs
        /// an error for other values.
        /// </summary>
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            trans = new Transform();
            trans.owner = this;
            components.Add(trans);
            Engine.Register(this);
        }

        public Transform transform { get { return trans; } }
        public bool activeSelf { get { return activeFlag; } }
        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = trans; t != null; t = t.parentTransform)
                {
                    if (!t.owner.activeFlag) return false;
                }
                return !destroyed;
            }
        }

        public void SetActive(bool value)
        {
            if (activeFlag == value) return;
            bool was = activeInHierarchy;
            activeFlag = value;
            Engine.ActiveChanged(this, was);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.owner = this;
            components.Add(c);
            Engine.Added(c);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (!c.destroyed && c is T) return (T)(object)c;
            }
            return default(T);
        }
        public T GetComponentInChildren<T>()
        {
            T[] all = GetComponentsInChildren<T>(false);
            return all.Length > 0 ? all[0] : default(T);
        }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> found = new List<T>();
            Collect(trans, includeInactive, found);
            return found.ToArray();
        }
        static void Collect<T>(Transform t, bool includeInactive, List<T> found)
        {
            if (!includeInactive && !t.owner.activeInHierarchy) return;
            foreach (Component c in t.owner.components)
            {
                if (!c.destroyed && c is T) found.Add((T)(object)c);
            }
            foreach (Transform child in t.children) Collect(child, includeInactive, found);
        }

        /// <summary>Calls the named method on every script of this object, as the engine's messages do.</summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed) Engine.Call((MonoBehaviour)c, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                string[] parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (GameObject g in Engine.Objects())
                {
                    if (g.transform.parent != null || g.name != parts[0] || !g.activeInHierarchy) continue;
                    if (parts.Length == 1) return g;
                    Transform t = g.transform.Find(parts[1]);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject g in Engine.Objects())
            {
                if (g.name == name && g.activeInHierarchy) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives null in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag)
        {
            foreach (GameObject g in Engine.Objects())
            {
                if (g.tag == tag && g.activeInHierarchy) return g;
            }
            return null;
        }
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, while Unity throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> found = new List<GameObject>();
            foreach (GameObject g in Engine.Objects())
            {
                if (g.tag == tag && g.activeInHierarchy) found.Add(g);
            }
            return found.ToArray();
        }
    }
}
