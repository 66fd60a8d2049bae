// Stand-in for UnityEngine.GameObject (Unity engine): components in order, hierarchy through its
// Transform, SetActive with Awake/OnEnable/OnDisable, tags, layers, Find and SendMessage.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        private bool activeSelfValue = true;
        internal bool keptOnLoad;
        private Transform transformValue;

        /// <summary>
        /// This is a plain field that takes any string, while Unity's tag setter rejects a tag that
        /// is not defined in the project's tag list.
        /// </summary>
        public string tag = "Untagged";
        public int layer;

        public GameObject() : this("New Game Object") { }

        public GameObject(string name) : this(name, true) { }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            foreach (Type t in components) AddComponent(t);
        }

        internal GameObject(string name, bool register)
        {
            this.name = name;
            // Every new object gets a RectTransform here, while Unity gives a new GameObject a
            // plain Transform unless a component that needs a RectTransform is added.
            transformValue = new RectTransform();
            transformValue.AttachTo(this);
            components.Add(transformValue);
            if (register) EngineLoop.AddRoot(this);
        }

        public Transform transform { get { return transformValue; } }
        public GameObject gameObject { get { return this; } }
        public bool activeSelf { get { return activeSelfValue; } }

        public bool activeInHierarchy
        {
            get
            {
                if (destroyed || !activeSelfValue) return false;
                Transform p = transformValue.parent;
                return p == null ? true : p.gameObject.activeInHierarchy;
            }
        }

        public bool CompareTag(string t) { return tag == t; }

        public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

        public static GameObject CreatePrimitive(PrimitiveType type) { return Primitives.Create(type); }

        internal void SetActiveSilently(bool value) { activeSelfValue = value; }

        public void SetActive(bool value)
        {
            if (activeSelfValue == value) return;
            bool was = activeInHierarchy;
            activeSelfValue = value;
            bool now = activeInHierarchy;
            if (!was && now) EngineLoop.Activate(this);
            else if (was && !now) EngineLoop.Deactivate(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Serialization.ApplyDefaults(c);
            c.AttachTo(this);
            components.Add(c);
            foreach (object attr in type.GetCustomAttributes(typeof(RequireComponent), true))
            {
                RequireComponent rc = (RequireComponent)attr;
                foreach (Type req in new Type[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            }
            if (activeInHierarchy) EngineLoop.Awaken(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }

        public Component GetComponent(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }

        public T[] GetComponents<T>() { return ToArray<T>(Collect(typeof(T), false, true, false)); }

        public Component[] GetComponents(Type type) { return ToArray<Component>(Collect(type, false, true, false)); }

        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (Component c in Collect(typeof(T), true, includeInactive, false)) return (T)(object)c;
            return default(T);
        }

        public Component GetComponentInChildren(Type type)
        {
            foreach (Component c in Collect(type, true, false, false)) return c;
            return null;
        }

        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

        public T[] GetComponentsInChildren<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), true, includeInactive, false)); }

        public T GetComponentInParent<T>()
        {
            foreach (Component c in Collect(typeof(T), false, false, true)) return (T)(object)c;
            return default(T);
        }

        public T[] GetComponentsInParent<T>() { return GetComponentsInParent<T>(false); }

        public T[] GetComponentsInParent<T>(bool includeInactive) { return ToArray<T>(Collect(typeof(T), false, includeInactive, true)); }

        private static T[] ToArray<T>(IEnumerable<Component> items)
        {
            List<T> list = new List<T>();
            foreach (Component c in items) list.Add((T)(object)c);
            return list.ToArray();
        }

        internal IEnumerable<Component> Collect(Type type, bool children, bool includeInactive, bool parents)
        {
            if (includeInactive || activeInHierarchy || (!children && !parents))
                foreach (Component c in components.ToArray())
                    if (!c.destroyed && type.IsInstanceOfType(c)) yield return c;
            if (children)
                foreach (Transform child in transformValue.ChildList())
                    foreach (Component c in child.gameObject.Collect(type, true, includeInactive, false)) yield return c;
            if (parents && transformValue.parent != null)
                foreach (Component c in transformValue.parent.gameObject.Collect(type, false, includeInactive, true)) yield return c;
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }

        public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool received = false;
            foreach (Component c in components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed) received |= Messages.Send(mb, methodName, value, true);
            }
            if (!received && options == SendMessageOptions.RequireReceiver)
                Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }

        public void BroadcastMessage(string methodName, object value, SendMessageOptions options)
        {
            // The options argument is ignored: each level sends with DontRequireReceiver, so no
            // error is ever logged, while Unity logs one under RequireReceiver when nothing
            // receives the message.
            SendMessage(methodName, value, SendMessageOptions.DontRequireReceiver);
            foreach (Transform child in transformValue.ChildList())
                if (child.gameObject.activeInHierarchy) child.gameObject.BroadcastMessage(methodName, value, options);
        }

        /// <summary>Finds an active object by name, or by a path such as "Canvas/Panel".</summary>
        public static GameObject Find(string name)
        {
            string[] parts = name.Trim('/').Split('/');
            foreach (GameObject go in EngineLoop.AllObjects())
            {
                if (!go.activeInHierarchy || go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--)
                {
                    t = t.parent;
                    ok = t != null && t.name == parts[i];
                }
                if (ok && (!name.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> list = new List<GameObject>();
            // No tag list is checked here, so an undefined tag gives an empty array (and null from
            // FindGameObjectWithTag), unlike Unity, which throws a UnityException.
            foreach (GameObject go in EngineLoop.AllObjects()) if (go.activeInHierarchy && go.tag == tag) list.Add(go);
            return list.ToArray();
        }
    }
}
