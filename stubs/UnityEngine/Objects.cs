// Stand-in for Unity's object model (UnityEngine.Object, GameObject, Component, Behaviour,
// MonoBehaviour, Transform): plain objects in one loaded scene, run frame by frame by StandIn.Host.
// Only the members that the game's scripts call, plus what the host needs. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using StandIn;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;

        public virtual string name { get; set; }

        internal virtual bool IsDestroyed => destroyed;

        internal static bool Alive(Object o) => (object)o != null && !o.IsDestroyed;

        // A destroyed object equals null, as in Unity.
        public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => Alive(o);
        public override bool Equals(object o) => ReferenceEquals(this, o);
        public override int GetHashCode() => base.GetHashCode();
        public override string ToString() => name;

        internal Object CloneFields() => (Object)MemberwiseClone();

        public static void Destroy(Object obj) => Host.Destroy(obj);
        public static void DestroyObject(Object obj) => Host.Destroy(obj);

        /// <summary>
        /// The rotation argument is not passed on, whereas Unity gives the copy that rotation.
        /// </summary>
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
            Host.Instantiate(original, position);
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool inScene;
        bool self = true;

        public string tag = "Untagged";
        public Transform transform { get; }
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform();
            Attach(transform);
            Host.Join(this);
        }

        public bool activeSelf => self;
        public bool activeInHierarchy => self && inScene && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public bool active { get => activeInHierarchy; set => SetActive(value); }

        public void SetActive(bool value)
        {
            if (self == value) return;
            self = value;
            Host.ActiveChanged(this);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
        }

        public T GetComponent<T>() where T : Component => (T)GetComponent(typeof(T));
        public Component GetComponent(Type type) => components.FirstOrDefault(c => type.IsInstanceOfType(c));
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type);
            Attach(c);
            Host.Added(c);
            return c;
        }

        public void SendMessage(string methodName) => Host.Send(this, methodName, null, true);
        public void SendMessage(string methodName, object value) => Host.Send(this, methodName, value, true);

        /// <summary>
        /// Matches whole names only; Unity's Find also reads a '/' in the name as a path down the
        /// hierarchy.
        /// </summary>
        public static GameObject Find(string name) => Host.ActiveObjects().FirstOrDefault(g => g.name == name);
        /// <summary>
        /// A tag that matches no object gives null here, even one that is not defined; Unity throws
        /// for an undefined tag.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Host.ActiveObjects().FirstOrDefault(g => g.tag == tag);
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
    }

    public class Component : Object
    {
        internal GameObject go;

        public GameObject gameObject => go;
        public Transform transform => go.transform;
        public string tag { get => go.tag; set => go.tag = value; }
        public override string name { get => go.name; set => go.name = value; }

        internal override bool IsDestroyed => destroyed || go == null || go.destroyed;

        public T GetComponent<T>() where T : Component => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public Component GetComponent(string type) => go.GetComponent(type);
    }

    public class Behaviour : Component
    {
        bool on = true;
        // Lifecycle state: Awake called, OnEnable called since the last disable, Start called.
        internal bool awoken, live, started;

        public bool enabled
        {
            get => on;
            set
            {
                if (on == value) return;
                on = value;
                if (value) Host.Enable(this); else live = false;
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Host.StartCoroutine(this, routine);
        public void Invoke(string methodName, float time) => Host.Invoke(this, methodName, time, -1);
        public void InvokeRepeating(string methodName, float time, float repeatRate) => Host.Invoke(this, methodName, time, repeatRate);
        public void CancelInvoke() => Host.CancelInvoke(this);
        public bool IsInvoking(string methodName) => Host.IsInvoking(this, methodName);
    }

    public enum Space { World, Self }

    public sealed class Transform : Component
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        Vector3 local, localAngles;

        /// <summary>
        /// Always identity here, whatever the Euler angles; in Unity rotation follows them.
        /// </summary>
        public Quaternion rotation => Quaternion.identity;

        public Transform parent
        {
            get => parentTransform;
            set
            {
                var world = position;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = world;
                Host.ActiveChanged(go);
            }
        }

        // Plain: a child keeps its offset from its parent; rotation and scale do not carry over.
        public Vector3 localPosition { get => local; set => local = value; }
        public Vector3 position
        {
            get => parentTransform == null ? local : parentTransform.position + local;
            set => local = parentTransform == null ? value : value - parentTransform.position;
        }

        public Vector3 localEulerAngles { get => Wrap(localAngles); set => localAngles = Wrap(value); }
        public Vector3 eulerAngles
        {
            get => parentTransform == null ? localEulerAngles : Wrap(parentTransform.eulerAngles + localAngles);
            set => localEulerAngles = parentTransform == null ? value : value - parentTransform.eulerAngles;
        }

        static Vector3 Wrap(Vector3 v) => new Vector3(Mathf.Repeat(v.x, 360), Mathf.Repeat(v.y, 360), Mathf.Repeat(v.z, 360));

        /// <summary>
        /// relativeTo is ignored and the angles always add to the local ones, as Unity does for
        /// Space.Self; for Space.World Unity turns about world axes.
        /// </summary>
        public void Rotate(float xAngle, float yAngle, float zAngle, Space relativeTo) =>
            localEulerAngles = localAngles + new Vector3(xAngle, yAngle, zAngle);

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            // Rodrigues' rotation of the offset from point about the axis.
            var k = axis.normalized;
            var v = position - point;
            float r = angle * Mathf.Deg2Rad, cos = (float)Math.Cos(r), sin = (float)Math.Sin(r);
            position = point + v * cos + Vector3.Cross(k, v) * sin + k * (Vector3.Dot(k, v) * (1 - cos));
            eulerAngles = eulerAngles + k * angle;
        }

        public void DetachChildren()
        {
            foreach (var child in children.ToArray()) child.parent = null;
        }
    }
}
