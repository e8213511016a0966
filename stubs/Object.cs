// The engine's stand-in (not Unity): the object model the game's scripts use, GameObjects with their
// components and Transform hierarchy, Unity's "fake null", deferred Destroy and Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        private string objectName = "";

        public virtual string name { get { return objectName; } set { objectName = value; } }

        internal Object Copy() { return (Object)MemberwiseClone(); }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }

        public static bool operator ==(Object a, Object b)
        {
            return IsNull(a) || IsNull(b) ? IsNull(a) && IsNull(b) : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) { return !(a == b); }

        public static implicit operator bool(Object o) { return !IsNull(o); }

        public override bool Equals(object other) { return other is Object o ? this == o : other == null && IsNull(this); }

        public override int GetHashCode() { return base.GetHashCode(); }

        public override string ToString() { return name; }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }

        public static void Destroy(Object obj, float t)
        {
            if (obj != null) Host.destroys.Add(new KeyValuePair<Object, double>(obj, Host.time + t));
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            // Unity's Instantiate also takes a component and returns the matching component on the
            // copied GameObject; this stub casts the original to GameObject, so a component throws
            // InvalidCastException.
            return (T)(Object)Host.Clone((GameObject)(Object)original);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            T copy = Instantiate(original);
            Transform t = ((GameObject)(Object)copy).transform;
            t.position = position;
            t.rotation = rotation;
            return copy;
        }
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool prefab;
        internal bool active = true;

        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public Transform transform { get; }

        public GameObject(string name = "New Game Object")
        {
            this.name = name;
            transform = new Transform { go = this };
            components.Add(transform);
            Host.objects.Add(this);
        }

        public bool activeSelf { get { return active; } }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
            Host.Wake(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            Host.FillSerialized(c);
            c.go = this;
            components.Add(c);
            Host.Wake(this);
            return c;
        }

        public T GetComponent<T>()
        {
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) return t;
            }
            return default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
            {
                if (c is T t && !c.destroyed) found.Add(t);
            }
            return found.ToArray();
        }

        public void SendMessage(string methodName, object value = null)
        {
            if (destroyed || !activeInHierarchy) return;
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour mb && !c.destroyed) Host.Call(mb, methodName, value);
            }
        }

        public static GameObject Find(string name)
        {
            // Matches the whole name only, while Unity's GameObject.Find treats a name containing
            // '/' as a hierarchy path.
            return Host.objects.Find(g => !g.destroyed && g.activeInHierarchy && g.name == name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return Host.objects.Find(g => !g.destroyed && g.activeInHierarchy && g.tag == tag);
        }
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject { get { return go; } }
        public Transform transform { get { return go.transform; } }
        public override string name { get { return go.name; } set { go.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() { return go.GetComponent<T>(); }
        public T[] GetComponents<T>() { return go.GetComponents<T>(); }
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken;
        internal bool started;

        public static void print(object message) { Debug.Log(message); }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { owner = this, routine = routine };
            if (Host.Advance(co)) Host.coroutines.Add(co);
            return co;
        }

        public void InvokeRepeating(string methodName, float time, float repeatRate)
        {
            Host.timers.Add(new Host.Timer { owner = this, method = methodName, at = Host.time + time, repeat = repeatRate });
        }
    }

    public sealed class Coroutine
    {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal double resumeAt;
        internal int frame;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class Transform : Component, IEnumerable
    {
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        private Vector3 euler;

        public Vector3 localPosition { get; set; }

        public Vector3 position
        {
            // World position here is the parent's world position plus localPosition, with no
            // parent rotation or scale, both of which Unity's Transform applies; the setter
            // inverts the same sum.
            get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
            set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
        }

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                Vector3 world = position;
                if (!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
                parentTransform = value;
                if (!ReferenceEquals(value, null)) value.children.Add(this);
                position = world;
            }
        }

        public Vector3 eulerAngles
        {
            get { return euler; }
            set { euler = new Vector3(Mathf.Degrees(value.x), Mathf.Degrees(value.y), Mathf.Degrees(value.z)); }
        }

        public Quaternion rotation
        {
            get { return Quaternion.Euler(euler.x, euler.y, euler.z); }
            set { eulerAngles = value.eulerAngles; }
        }

        public int childCount { get { return children.Count; } }
        public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }

        /// <summary>
        /// An out-of-range index throws the list's ArgumentOutOfRangeException, where Unity throws
        /// its own out-of-bounds UnityException.
        /// </summary>
        public Transform GetChild(int index) { return children[index]; }

        public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }
    }
}
