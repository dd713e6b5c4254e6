// Engine stand-in: GameObject, Component and the component look-ups, with blank placeholder objects.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> s_Roots = new List<GameObject>();
        internal readonly List<Component> m_Components = new List<Component>();
        internal bool m_ActiveSelf = true;
        internal bool m_Blank;
        internal bool m_DontDestroy;
        internal bool m_Asset;
        Transform m_Transform;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, Array.IndexOf(components, typeof(RectTransform)) >= 0)
        {
            foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
        internal GameObject(string name, bool rect)
        {
            this.name = name;
            m_Transform = rect ? new RectTransform() : new Transform();
            AttachComponent(m_Transform);
            s_Roots.Add(this);
        }
        internal void MakeAsset()
        {
            m_Asset = true;
            s_Roots.Remove(this);
        }

        internal static GameObject Blank(string name, bool rect)
        {
            return new GameObject(name, rect) { m_Blank = true };
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        /// <summary>
        /// Any int is stored here, whereas Unity accepts only layers 0 to 31 and logs an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        /// <summary>
        /// Any string is taken as a tag here, whereas Unity throws when the tag is not defined in
        /// the tag manager.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// Every object here reports the active scene, whichever scene it was made in, whereas
        /// Unity gives the scene the object belongs to.
        /// </summary>
        public SceneManagement.Scene scene => SceneManagement.SceneManager.GetActiveScene();
        public bool activeSelf => m_ActiveSelf;
        public bool activeInHierarchy => !m_Destroyed && !m_Asset && m_ActiveSelf && (m_Transform.m_Parent == null || m_Transform.m_Parent.gameObject.activeInHierarchy);
        // An active part of a prefab asset: its components are found as those of active scene objects are.
        bool activeInAsset => m_ActiveSelf && (m_Transform.m_Parent == null ? m_Asset : m_Transform.m_Parent.gameObject.activeInAsset);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public bool CompareTag(string t) => tag == t;

        public void SetActive(bool value)
        {
            if (value == m_ActiveSelf || m_Destroyed) return;
            bool was = activeInHierarchy;
            m_ActiveSelf = value;
            bool now = activeInHierarchy;
            if (was != now) { if (now) ActivateTree(); else DeactivateTree(); }
        }

        internal void ActivateTree()
        {
            if (!activeInHierarchy) return;
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour b && !b.m_Destroyed && b.gameObject == this) b.Activate();
            foreach (var t in m_Transform.m_Children.ToArray())
                if (t.gameObject.m_ActiveSelf) t.gameObject.ActivateTree();
        }

        internal void DeactivateTree()
        {
            foreach (var c in m_Components.ToArray())
                if (c is MonoBehaviour b) b.Deactivate();
            foreach (var t in m_Transform.m_Children.ToArray())
                if (t.gameObject.m_ActiveSelf) t.gameObject.DeactivateTree();
        }

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (activeInHierarchy) DeactivateTree();
            foreach (var t in m_Transform.m_Children.ToArray()) t.gameObject.DestroyNow();
            foreach (var c in m_Components.ToArray())
                if (!(c is Transform)) c.DestroyNow();
            m_Transform.AttachTo(null);
            s_Roots.Remove(this);
            m_Transform.m_Destroyed = true;
            m_Destroyed = true;
        }

        internal void AttachComponent(Component c)
        {
            c.m_GameObject = this;
            m_Components.Add(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (type == typeof(RectTransform) || type == typeof(Transform))
            {
                if (type == typeof(RectTransform) && !(m_Transform is RectTransform)) ReplaceTransform();
                return m_Transform;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                foreach (var rt in new[] { r.m_Type0, r.m_Type1, r.m_Type2 })
                    if (rt != null && GetComponent(rt, false) == null) AddComponent(rt);
            if (type.GetCustomAttribute<DisallowMultipleComponent>() != null && GetComponent(type, false) is Component have) return have;
            var c = (Component)Activator.CreateInstance(type, true);
            c.name = name;
            AttachComponent(c);
            if (c is MonoBehaviour b && activeInHierarchy) b.Activate();
            return c;
        }

        void ReplaceTransform()
        {
            var old = m_Transform;
            var rt = new RectTransform();
            rt.m_Parent = old.m_Parent;
            rt.m_Children.AddRange(old.m_Children);
            foreach (var ch in old.m_Children) ch.m_Parent = rt;
            if (old.m_Parent != null) old.m_Parent.m_Children[old.m_Parent.m_Children.IndexOf(old)] = rt;
            rt.localPosition = old.localPosition; rt.localRotation = old.localRotation; rt.localScale = old.localScale;
            m_Components[m_Components.IndexOf(old)] = rt;
            rt.m_GameObject = this;
            m_Transform = rt;
            old.m_Destroyed = true;
        }

        internal Component GetComponent(Type type, bool orAdd)
        {
            foreach (var c in m_Components)
                if (!c.m_Destroyed && type.IsInstanceOfType(c)) return c;
            // On a blank placeholder, a missing concrete component is added and returned where
            // Unity would return null. TryGetComponent passes false, so it still gets null.
            if (orAdd && m_Blank && typeof(Component).IsAssignableFrom(type) && !type.IsAbstract && !type.IsInterface && !type.ContainsGenericParameters)
                return AddComponent(type);
            return null;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T), true);
        public Component GetComponent(Type type) => GetComponent(type, true);
        public Component GetComponent(string type)
        {
            foreach (var c in m_Components) if (!c.m_Destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = (T)(object)GetComponent(typeof(T), false); return component != null; }
        public T[] GetComponents<T>() => Cast<T>(GetComponents(typeof(T)));
        public Component[] GetComponents(Type type)
        {
            var r = FindComponents(type);
            // A blank object asked for all its scripts of a kind holds a pair of them, the fewest that make several.
            if (r.Length == 0 && m_Blank && typeof(MonoBehaviour).IsAssignableFrom(type) && GetComponent(type, true) is Component c) return new[] { c, AddComponent(type) };
            return r;
        }
        internal Component[] FindComponents(Type type)
        {
            var r = new List<Component>();
            foreach (var c in m_Components) if (!c.m_Destroyed && type.IsInstanceOfType(c)) r.Add(c);
            return r.ToArray();
        }
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(GetComponents<T>()); }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive) => (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        public Component GetComponentInChildren(Type type) => GetComponentInChildren(type, false);
        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            var found = FindInChildren(type, includeInactive);
            // A blank object with nothing found in it or below gets the component added to itself
            // instead of returning null.
            if (found == null && m_Blank) found = GetComponent(type, true);
            return found;
        }
        Component FindInChildren(Type type, bool includeInactive)
        {
            if (!includeInactive && !activeInHierarchy) return null;
            var c = GetComponent(type, false);
            if (c != null) return c;
            foreach (var t in m_Transform.m_Children)
            {
                c = t.gameObject.FindInChildren(type, includeInactive);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Cast<T>(GetComponentsInChildren(typeof(T), includeInactive));
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) { results.Clear(); results.AddRange(GetComponentsInChildren<T>(includeInactive)); }
        public void GetComponentsInChildren<T>(List<T> results) => GetComponentsInChildren(false, results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false)
        {
            var r = FindComponentsInChildren(type, includeInactive);
            // A blank object with no match likewise returns one newly added component instead of
            // the empty array Unity gives.
            return r.Length == 0 && m_Blank && GetComponent(type, true) is Component c ? new[] { c } : r;
        }
        internal Component[] FindComponentsInChildren(Type type, bool includeInactive)
        {
            var r = new List<Component>();
            CollectChildren(type, includeInactive, r);
            return r.ToArray();
        }
        void CollectChildren(Type type, bool includeInactive, List<Component> r)
        {
            if (!includeInactive && !activeInHierarchy && !activeInAsset) return;
            r.AddRange(FindComponents(type));
            foreach (var t in m_Transform.m_Children) t.gameObject.CollectChildren(type, includeInactive, r);
        }

        public T GetComponentInParent<T>() => GetComponentInParent<T>(false);
        public T GetComponentInParent<T>(bool includeInactive) => (T)(object)GetComponentInParent(typeof(T), includeInactive);
        public Component GetComponentInParent(Type type) => GetComponentInParent(type, false);
        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            for (var t = m_Transform; t != null; t = t.m_Parent)
            {
                if (!includeInactive && !t.gameObject.activeInHierarchy) continue;
                var c = t.gameObject.GetComponent(type, false);
                if (c != null) return c;
            }
            return null;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var r = new List<T>();
            for (var t = m_Transform; t != null; t = t.m_Parent)
                if (includeInactive || t.gameObject.activeInHierarchy) r.AddRange(Cast<T>(t.gameObject.FindComponents(typeof(T))));
            return r.ToArray();
        }

        static T[] Cast<T>(Component[] cs)
        {
            var r = new T[cs.Length];
            for (int i = 0; i < cs.Length; i++) r[i] = (T)(object)cs[i];
            return r;
        }

        public void SendMessage(string methodName) => SendMessage(methodName, null, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value) => SendMessage(methodName, value, SendMessageOptions.RequireReceiver);
        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            bool any = false;
            foreach (var c in m_Components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                var m = Lifecycle.Find(c.GetType(), methodName);
                if (m == null) continue;
                any = true;
                Lifecycle.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
            if (!any && options == SendMessageOptions.RequireReceiver) Debug.LogError("SendMessage " + methodName + " has no receiver!");
        }
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            // The options argument is ignored: every object is sent DontRequireReceiver, so no
            // error is logged when nothing answers, unlike Unity with RequireReceiver.
            foreach (var c in GetComponentsInChildren<Transform>(true)) c.gameObject.SendMessage(methodName, parameter, SendMessageOptions.DontRequireReceiver);
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            bool rootOnly = name.StartsWith("/");
            var path = name.TrimStart('/');
            int i = path.IndexOf('/');
            string first = i < 0 ? path : path.Substring(0, i), rest = i < 0 ? null : path.Substring(i + 1);
            foreach (var r in s_Roots.ToArray())
            {
                var g = FindActive(r, first, rest, rootOnly);
                if (g != null) return g;
            }
            // When nothing matches and the active scene is blank, a blank root named by the first
            // path part is found or made, where Unity returns null.
            return first.Length > 0 && SceneManagement.SceneManager.GetActiveScene().isBlank ? SceneBlank(first, rest) : null;
        }
        static GameObject SceneBlank(string first, string rest)
        {
            var root = s_Roots.Find(r => r.name == first && r.m_Blank && r.activeInHierarchy) ?? Blank(first, false);
            var t = rest == null ? root.m_Transform : root.m_Transform.Find(rest);
            return t != null && t.gameObject.activeInHierarchy ? t.gameObject : null;
        }
        static GameObject FindActive(GameObject g, string first, string rest, bool rootOnly)
        {
            if (!g.activeInHierarchy) return null;
            if (g.name == first)
            {
                var t = rest == null ? g.m_Transform : g.m_Transform.FindNoCreate(rest);
                if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
            }
            if (rootOnly) return null;
            foreach (var t in g.m_Transform.m_Children)
            {
                var r = FindActive(t.gameObject, first, rest, false);
                if (r != null) return r;
            }
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag)
        {
            var all = FindGameObjectsWithTag(tag);
            // No check is made that the tag exists, whereas Unity throws for an undefined tag. In
            // a blank scene, an unmatched tag gives a blank object named and tagged with it
            // instead of null.
            if (all.Length > 0 || !SceneManagement.SceneManager.GetActiveScene().isBlank) return all.Length > 0 ? all[0] : null;
            var g = SceneBlank(tag, null);
            g.tag = tag;
            return g;
        }
        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            var r = new List<GameObject>();
            foreach (var t in FindObjectsOfType<Transform>()) if (t.gameObject.tag == tag) r.Add(t.gameObject);
            return r.ToArray();
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class Component : Object
    {
        internal GameObject m_GameObject;

        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject?.transform;
        public override string name { get => m_GameObject != null ? m_GameObject.name : base.name; set { if (m_GameObject != null) m_GameObject.name = value; else base.name = value; } }
        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }
        public bool CompareTag(string t) => m_GameObject.CompareTag(t);

        internal override void DestroyNow()
        {
            if (m_Destroyed) return;
            if (this is Transform) { Debug.LogError("Destroying the transform component is not allowed."); return; }
            OnDestroyComponent();
            m_GameObject?.m_Components.Remove(this);
            m_Destroyed = true;
        }
        internal virtual void OnDestroyComponent() { }

        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public Component GetComponent(string type) => m_GameObject.GetComponent(type);
        public bool TryGetComponent<T>(out T component) => m_GameObject.TryGetComponent(out component);
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public Component[] GetComponents(Type type) => m_GameObject.GetComponents(type);
        public void GetComponents<T>(List<T> results) => m_GameObject.GetComponents(results);
        public T GetComponentInChildren<T>() => m_GameObject.GetComponentInChildren<T>();
        public T GetComponentInChildren<T>(bool includeInactive) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public Component GetComponentInChildren(Type type) => m_GameObject.GetComponentInChildren(type);
        public Component GetComponentInChildren(Type type, bool includeInactive) => m_GameObject.GetComponentInChildren(type, includeInactive);
        public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results) => m_GameObject.GetComponentsInChildren(includeInactive, results);
        public void GetComponentsInChildren<T>(List<T> results) => m_GameObject.GetComponentsInChildren(results);
        public Component[] GetComponentsInChildren(Type type, bool includeInactive = false) => m_GameObject.GetComponentsInChildren(type, includeInactive);
        public T GetComponentInParent<T>() => m_GameObject.GetComponentInParent<T>();
        public T GetComponentInParent<T>(bool includeInactive) => m_GameObject.GetComponentInParent<T>(includeInactive);
        public Component GetComponentInParent(Type type) => m_GameObject.GetComponentInParent(type);
        public T[] GetComponentsInParent<T>(bool includeInactive = false) => m_GameObject.GetComponentsInParent<T>(includeInactive);
        public void SendMessage(string methodName) => m_GameObject.SendMessage(methodName);
        public void SendMessage(string methodName, object value) => m_GameObject.SendMessage(methodName, value);
        public void SendMessage(string methodName, object value, SendMessageOptions options) => m_GameObject.SendMessage(methodName, value, options);
        public void BroadcastMessage(string methodName, object parameter = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) => m_GameObject.BroadcastMessage(methodName, parameter, options);
    }

    public class Behaviour : Component
    {
        internal bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value) return;
                m_Enabled = value;
                if (this is MonoBehaviour b) b.EnabledChanged();
            }
        }
        public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
    }
}
