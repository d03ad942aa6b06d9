// Stand-in for the engine's object model: objects, game objects, components, scripts and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        string objectName;
        internal bool destroyed;
        public virtual string name { get => objectName; set => objectName = value; }

        /// <summary>A destroyed object equals null, as in the engine.</summary>
        public static bool operator ==(Object a, Object b)
        {
            bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
            return an || bn ? an && bn : ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;
        public override bool Equals(object o) => o is Object x ? this == x : o is null && destroyed;
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        public static void Destroy(Object o) => Player.Destroy(o, false);
        public static void DestroyImmediate(Object o) => Player.Destroy(o, true);

        /// <summary>A prefab is built again from its file.</summary>
        public static T Instantiate<T>(T original) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            // Changes made to the source since it was built are not copied, unlike Unity, which
            // clones the object as it is at the call.
            GameObject copy = Prefab.Build(source.prefab, false);
            copy.name = source.name + "(Clone)";
            Player.AwakeTree(copy);
            return original is GameObject ? copy as T : copy.GetComponent(original.GetType()) as T;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool active = true, asset;
        internal Prefab prefab;
        public Transform transform { get; private set; }
        public GameObject gameObject => this;

        public GameObject(string name = "New Game Object") : this(name, false, false) { }
        internal GameObject(string name, bool rect, bool asset)
        {
            this.name = name;
            this.asset = asset;
            transform = rect ? new RectTransform() : new Transform();
            transform.gameObject = this;
            components.Add(transform);
            if (!asset) Player.roots.Add(transform);
        }

        public bool activeSelf => active;
        public bool activeInHierarchy => !destroyed && active && (transform.parent is null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value) return;
            active = value;
            if (value && !asset) Player.AwakeTree(this);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            c.gameObject = this;
            components.Add(c);
            if (!asset && activeInHierarchy) Player.Awake(c);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
        public T[] GetComponents<T>() => components.Where(c => !c.destroyed).OfType<T>().ToArray();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) =>
            transform.Walk().Where(t => includeInactive || t.gameObject.activeInHierarchy).SelectMany(t => t.gameObject.GetComponents<T>()).ToArray();

        public static GameObject Find(string name) =>
            Player.roots.SelectMany(r => r.Walk()).Select(t => t.gameObject).FirstOrDefault(g => g.name == name && g.activeInHierarchy);

        /// <summary>Calls the method of that name on every script of this object, as a plug-in's message does.</summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour mb) Player.Invoke(mb, methodName, value == null ? new object[0] : new[] { value });
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => gameObject.GetComponentsInChildren<T>(includeInactive);
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field here, so setting it calls nothing. In Unity, setting enabled also calls
        /// OnEnable or OnDisable.
        /// </summary>
        public bool enabled = true;
    }

    public class Coroutine
    {
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal MonoBehaviour owner;
        internal object waitFor;
        internal float until;
        internal bool done;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started;
        public Coroutine StartCoroutine(IEnumerator routine) => Player.StartCoroutine(this, routine);
    }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;
        public Quaternion localRotation = Quaternion.identity;

        public Vector3 position
        {
            // Parent rotation and scale are ignored here, whereas Unity's position applies the
            // whole parent transform, so a scaled or turned parent gives other values there.
            get => parent is null ? localPosition : parent.position + localPosition;
            set => localPosition = parent is null ? value : value - parent.position;
        }
        public Vector3 eulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }
        public int childCount => children.Count;
        public Transform GetChild(int i) => children[i];

        public void SetParent(Transform p, bool worldPositionStays = true)
        {
            Vector3 world = position;
            (parent is null ? Player.roots : parent.children).Remove(this);
            parent = p;
            (p is null ? Player.roots : p.children).Add(this);
            // Only position is kept here, whereas Unity with worldPositionStays also keeps world
            // rotation and scale.
            if (worldPositionStays) position = world;
            if (!gameObject.asset && gameObject.activeInHierarchy) Player.AwakeTree(gameObject);
        }
        List<Transform> Siblings => parent is null ? Player.roots : parent.children;
        public void SetAsLastSibling() { Siblings.Remove(this); Siblings.Add(this); }
        public void SetSiblingIndex(int i) { Siblings.Remove(this); Siblings.Insert(Math.Min(i, Siblings.Count), this); }
        public int GetSiblingIndex() => Siblings.IndexOf(this);

        /// <summary>This transform and all below it, in drawing order.</summary>
        internal IEnumerable<Transform> Walk()
        {
            yield return this;
            foreach (var c in children.ToArray())
                foreach (var t in c.Walk()) yield return t;
        }
    }

    /// <summary>
    /// Empty here: Unity's anchors, pivot and sizeDelta are absent.
    /// </summary>
    public class RectTransform : Transform
    {
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
}
