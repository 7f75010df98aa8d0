// Stand-in for the Unity engine (not Unity's code): objects, components and transforms with the
// lifecycle that the game's scripts rely on.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        static bool IsNull(Object o) => ReferenceEquals(o, null) || o.destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => IsNull(a) ? IsNull(b) : !IsNull(b) && ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => !IsNull(o);
        public override bool Equals(object other) => other is Object o ? this == o : other == null && destroyed;
        public override int GetHashCode() => base.GetHashCode();

        public static T Instantiate<T>(T original) where T : Object => Host.Instantiate(original, null, null, null);
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => Host.Instantiate(original, null, position, rotation);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => Host.Instantiate(original, parent, null, null);

        /// <summary>
        /// Only components are searched, so FindObjectsOfType&lt;GameObject&gt;() gives an empty
        /// array in this stub, unlike Unity, which returns the active game objects.
        /// </summary>
        public static T[] FindObjectsOfType<T>() where T : Object => Host.Live<Component>().OfType<T>().ToArray();

        /// <summary>
        /// Takes effect at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj)
        {
            if (obj)
            {
                Host.pendingDestroy.Add(obj);
            }
        }

        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component c ? c.gameObject : (GameObject)target;
            // In this stub an object under a parent marks its root to be kept. Unity only warns
            // when the object is not a root or on a root, and then keeps nothing.
            go.transform.root.gameObject.keep = true;
        }
    }

    public sealed class GameObject : Object
    {
        public string tag = "Untagged";
        public int layer;
        internal bool active = true;
        internal bool inScene;
        internal bool keep;
        internal readonly List<Component> components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        internal GameObject(string name, bool inScene)
        {
            this.name = name;
            components.Add(new Transform { go = this });
            if (inScene)
            {
                Host.objects.Add(this);
                this.inScene = true;
            }
        }

        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>
        /// Activating an object wakes its never-woken components (Awake, then OnEnable) and enables
        /// the others; deactivating disables them.
        /// </summary>
        public void SetActive(bool value)
        {
            if (value == active)
            {
                return;
            }
            if (value)
            {
                active = true;
                if (inScene && activeInHierarchy)
                {
                    Host.Activate(this);
                }
            }
            else
            {
                if (inScene && activeInHierarchy)
                {
                    Host.Deactivate(this);
                }
                active = false;
            }
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            Component c = (Component)Activator.CreateInstance(type, true);
            c.go = this;
            if (c is Transform t)
            {
                // A RectTransform takes the place of the plain Transform, as on a UI object.
                Transform old = transform;
                t.localPosition = old.localPosition;
                t.localRotation = old.localRotation;
                t.parentTransform = old.parentTransform;
                old.parentTransform?.children.Remove(old);
                t.parentTransform?.children.Add(t);
                foreach (Transform child in old.children)
                {
                    child.parentTransform = t;
                    t.children.Add(child);
                }
                components[0] = t;
                return t;
            }
            components.Add(c);
            if (inScene && activeInHierarchy)
            {
                Host.Wake(c);
            }
            return c;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>
        /// Calls the named method, public or private, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                Host.Call(c, methodName, value);
            }
        }

        /// <summary>
        /// A tag that is not defined gives no match in this stub, so FindWithTag returns null and
        /// FindGameObjectsWithTag returns an empty array. Unity throws for an undefined tag.
        /// </summary>
        static IEnumerable<GameObject> Tagged(string tag) => Host.objects.Where(g => g.tag == tag && g.activeInHierarchy);

        public static GameObject FindWithTag(string tag) => Tagged(tag).FirstOrDefault();
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);
        public static GameObject[] FindGameObjectsWithTag(string tag) => Tagged(tag).ToArray();
    }

    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken;
        internal bool started;

        public GameObject gameObject => go;
        public Transform transform => go.transform;

        public string tag
        {
            get => go.tag;
            set => go.tag = value;
        }

        public T GetComponent<T>() => go.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;

        public bool enabled
        {
            get => isEnabled;
            set
            {
                if (value == isEnabled)
                {
                    return;
                }
                isEnabled = value;
                if (awoken && go.inScene && go.activeInHierarchy)
                {
                    Host.Call(this, value ? "OnEnable" : "OnDisable");
                }
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
    }

    /// <summary>
    /// Keeps its pose under its parent; world position and rotation derive from the parent's.
    /// Scale is not modelled.
    /// </summary>
    public class Transform : Component
    {
        /// <summary>
        /// The local pose is internal in this stub, so scripts cannot read or set localPosition or
        /// localRotation, which Unity's Transform exposes publicly.
        /// </summary>
        internal Vector3 localPosition;
        internal Quaternion localRotation = Quaternion.identity;
        internal Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();

        public Transform root => parentTransform == null ? this : parentTransform.root;

        public Vector3 position
        {
            get => parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition;
            set => localPosition = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * (value - parentTransform.position);
        }

        public Quaternion rotation
        {
            get => parentTransform == null ? localRotation : parentTransform.rotation * localRotation;
            set => localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
        }

        public Vector3 eulerAngles
        {
            get => rotation.eulerAngles;
            set => rotation = Quaternion.Euler(value);
        }

        public Vector3 forward => rotation * Vector3.forward;
        public Vector3 up => rotation * Vector3.up;
        public Vector3 right => rotation * Vector3.right;

        /// <summary>
        /// Setting the parent keeps the world pose; the object joins the scene or the prefab that
        /// its new parent belongs to.
        /// </summary>
        public Transform parent
        {
            get => parentTransform;
            set
            {
                Vector3 p = position;
                Quaternion r = rotation;
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
                position = p;
                rotation = r;
                if (value != null)
                {
                    Host.SetInScene(go, value.go.inScene);
                }
            }
        }

        public void Rotate(Vector3 eulers)
        {
            localRotation = localRotation * Quaternion.Euler(eulers);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void LookAt(Transform target)
        {
            Vector3 d = target.position - position;
            if (d != Vector3.zero)
            {
                rotation = Quaternion.LookRotation(d);
            }
        }
    }

    public class RectTransform : Transform
    {
    }
}
