// Stand-in for the Unity engine: objects, components, the transform hierarchy and activation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        public virtual string name { get; set; }
        /// <summary>
        /// Only this conversion takes destruction into account: == and != are not overloaded, so a
        /// destroyed object still compares unequal to null, unlike in Unity, where it equals null.
        /// </summary>
        public static implicit operator bool(Object o) => o is not null && !o.destroyed;
        /// <summary>
        /// The short type name is used, giving "Player (Transform)", where Unity's Object.ToString
        /// gives "Player (UnityEngine.Transform)".
        /// </summary>
        public override string ToString() => name + " (" + GetType().Name + ")";
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();

        // live: the component is switched on (for a Behaviour, enabled too) on an object active in the hierarchy.
        internal bool live;
        internal virtual bool Wanted => gameObject.activeInHierarchy;
        internal virtual void Refresh()
        {
            bool want = Wanted;
            if (want == live) return;
            live = want;
            LiveChanged(want);
        }
        internal virtual void LiveChanged(bool on) { }
    }

    public class Behaviour : Component
    {
        bool enabledValue = true;
        public bool enabled
        {
            get => enabledValue;
            set { if (enabledValue == value) return; enabledValue = value; Refresh(); }
        }
        internal override bool Wanted => enabledValue && gameObject.activeInHierarchy;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public int layer;
        public Transform transform { get; }
        public GameObject gameObject => this;
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A new object is active, as in Unity; typeof(RectTransform) gives it a RectTransform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = Array.IndexOf(components, typeof(RectTransform)) >= 0 ? new RectTransform() : new Transform();
            Attach(transform);
            Host.objects.Add(this);
            foreach (var type in components)
                if (!typeof(Transform).IsAssignableFrom(type)) Add(type);
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Propagate(this);
        }

        /// <summary>Brings every component below go up to date with its active state (Awake, OnEnable, OnDisable).</summary>
        internal static void Propagate(GameObject go)
        {
            foreach (var c in go.components.ToArray()) c.Refresh();
            foreach (var child in go.transform.children.ToArray()) Propagate(child.gameObject);
        }

        public T GetComponent<T>()
        {
            foreach (var c in components) if (c is T t) return t;
            return default;
        }

        public T GetComponentInChildren<T>()
        {
            var all = GetComponentsInChildren<T>();
            return all.Length > 0 ? all[0] : default;
        }

        /// <summary>This object's components and its children's; inactive objects are skipped.</summary>
        public T[] GetComponentsInChildren<T>()
        {
            var list = new List<T>();
            Collect(this, list);
            return list.ToArray();
        }

        static void Collect<T>(GameObject go, List<T> list)
        {
            if (!go.activeInHierarchy) return;
            foreach (var c in go.components) if (c is T t) list.Add(t);
            foreach (var child in go.transform.children) Collect(child.gameObject, list);
        }

        public T AddComponent<T>() where T : Component => (T)Add(typeof(T));

        Component Add(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            c.Refresh();
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        /// <summary>
        /// A tag with no active match gives null here, while Unity throws when the tag is not
        /// defined in its tag manager.
        /// </summary>
        public static GameObject FindGameObjectWithTag(string tag) => Host.objects.Find(g => g.tag == tag && g.activeInHierarchy);

        /// <summary>
        /// An object with no script that has the method gets no error here, while Unity's
        /// SendMessage logs one under its default RequireReceiver option.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (var c in components.ToArray())
                if (c is MonoBehaviour m) m.Message(methodName);
        }
    }

    public enum Space { World, Self }

    public class Transform : Component
    {
        internal readonly List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Vector3 localPosition = Vector3.zero;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        internal Vector3 lossyScale => parent == null ? localScale : Vector3.Scale(parent.lossyScale, localScale);

        public Vector3 position
        {
            get => parent == null ? localPosition : parent.position + parent.rotation * Vector3.Scale(parent.lossyScale, localPosition);
            set => localPosition = parent == null ? value : Divide(Quaternion.Inverse(parent.rotation) * (value - parent.position), parent.lossyScale);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        /// <summary>
        /// Here eulerAngles can only be set and localEulerAngles can only be read, while Unity lets
        /// both be read and set.
        /// </summary>
        public Vector3 eulerAngles { set => rotation = Quaternion.Euler(value); }

        /// <summary>Degrees in 0..360, read back in Unity's order (z, then x, then y).</summary>
        public Vector3 localEulerAngles
        {
            get
            {
                Quaternion q = localRotation;
                double x = Math.Asin(Math.Clamp(2.0 * (q.w * q.x - q.y * q.z), -1, 1));
                double y = Math.Atan2(2.0 * (q.x * q.z + q.w * q.y), 1 - 2.0 * (q.x * q.x + q.y * q.y));
                double z = Math.Atan2(2.0 * (q.x * q.y + q.w * q.z), 1 - 2.0 * (q.x * q.x + q.z * q.z));
                static float Degrees(double radians) => (float)((radians * 180 / Math.PI + 360) % 360);
                return new Vector3(Degrees(x), Degrees(y), Degrees(z));
            }
        }
        public Vector3 up => rotation * Vector3.up;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        static Vector3 Divide(Vector3 v, Vector3 s) =>
            new Vector3(s.x == 0 ? 0 : v.x / s.x, s.y == 0 ? 0 : v.y / s.y, s.z == 0 ? 0 : v.z / s.z);

        /// <summary>Follows a path of child names such as "a/b"; inactive children are found too.</summary>
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (var part in path.Split('/'))
            {
                t = t.children.Find(c => c.name == part);
                if (t == null) return null;
            }
            return t;
        }

        /// <summary>Keeps the world position, rotation and scale, as Unity's SetParent(p) does.</summary>
        public void SetParent(Transform p)
        {
            Vector3 pos = position, scale = lossyScale;
            Quaternion rot = rotation;
            bool wasActive = gameObject.activeInHierarchy;
            parent?.children.Remove(this);
            parent = p;
            p?.children.Add(this);
            rotation = rot;
            position = pos;
            localScale = p == null ? scale : Divide(scale, p.lossyScale);
            if (gameObject.activeInHierarchy != wasActive) GameObject.Propagate(gameObject);
        }

        public void Translate(Vector3 translation) => Translate(translation, Space.Self);
        public void Translate(Vector3 translation, Space relativeTo) =>
            position += relativeTo == Space.World ? translation : rotation * translation;

        public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);
        public void Rotate(Vector3 axis, float angle) => Rotate(axis, angle, Space.Self);
        public void Rotate(Vector3 axis, float angle, Space relativeTo)
        {
            if (relativeTo == Space.Self) localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
            else rotation = Quaternion.AngleAxis(angle, axis) * rotation;
        }
    }

    public sealed class RectTransform : Transform
    {
        public Vector2 sizeDelta;
    }
}
