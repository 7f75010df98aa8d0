// Stand-in for the Unity engine (not Unity's code): the part of the engine that a host program
// drives. It keeps the scene, runs one frame per Step and copies objects for Instantiate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.Experimental.Rendering;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Object> pendingDestroy = new List<Object>();
        internal static Scene? pendingScene;
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>
        /// Where Debug.Log writes; standard error unless a host sets another writer.
        /// </summary>
        public static TextWriter Log = Console.Error;

        /// <summary>
        /// Set by Application.Quit.
        /// </summary>
        public static bool QuitRequested;

        /// <summary>
        /// Empties the scene and starts time, input and scenes afresh, with the named scene active.
        /// </summary>
        public static void Reset(string sceneName = "")
        {
            objects.Clear();
            pendingDestroy.Clear();
            pendingScene = null;
            SceneManager.active = new Scene(sceneName, -1);
            QuitRequested = false;
            Time.time = 0f;
            Time.deltaTime = 0f;
            Input.Clear();
            Physics.contacts.Clear();
            RenderPipeline.Clear();
        }

        /// <summary>
        /// An object outside the scene, as a prefab is: never woken or updated, not found by the
        /// Find calls; Instantiate makes scene copies of it.
        /// </summary>
        public static GameObject Prefab(string name) => new GameObject(name, false);

        /// <summary>
        /// Holds or releases an input button, read from the next frame on.
        /// </summary>
        public static void Hold(string button, bool held)
        {
            if (held)
            {
                Input.held.Add(button);
            }
            else
            {
                Input.held.Remove(button);
            }
        }

        public static void SetAxis(string axis, float value)
        {
            Input.axes[axis] = value;
        }

        /// <summary>
        /// One frame: time advances; pending Starts; FixedUpdate; physics; Update; the frame's
        /// render event; then destroys and any scene load.
        /// </summary>
        public static void Step(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time += deltaTime;
            Input.BeginFrame();
            List<MonoBehaviour> live = Live<MonoBehaviour>();
            foreach (MonoBehaviour b in live)
            {
                StartIfNeeded(b);
            }
            // FixedUpdate runs exactly once per Step with the frame's deltaTime, unlike Unity,
            // which runs it zero or more times per frame on a fixed timestep.
            foreach (MonoBehaviour b in live)
            {
                if (Runs(b))
                {
                    StartIfNeeded(b);
                    Call(b, "FixedUpdate");
                }
            }
            Physics.Step(deltaTime);
            foreach (MonoBehaviour b in Live<MonoBehaviour>())
            {
                if (Runs(b))
                {
                    StartIfNeeded(b);
                    Call(b, "Update");
                }
            }
            RenderPipeline.Raise(Live<Camera>().ToArray());
            EndFrame();
        }

        static bool Runs(Behaviour b) => !b.destroyed && b.awoken && b.enabled && b.go.inScene && b.go.activeInHierarchy;

        internal static List<T> Live<T>() where T : Component
        {
            List<T> list = new List<T>();
            foreach (GameObject g in objects.ToArray())
            {
                if (g.activeInHierarchy)
                {
                    list.AddRange(g.components.OfType<T>().Where(c => !(c is Behaviour b) || Runs(b)));
                }
            }
            return list;
        }

        static void StartIfNeeded(MonoBehaviour b)
        {
            if (!b.started && Runs(b))
            {
                b.started = true;
                Call(b, "Start");
            }
        }

        static void EndFrame()
        {
            while (pendingDestroy.Count > 0)
            {
                Object[] batch = pendingDestroy.ToArray();
                pendingDestroy.Clear();
                foreach (Object o in batch)
                {
                    DestroyNow(o);
                }
            }
            if (pendingScene is Scene next)
            {
                pendingScene = null;
                foreach (GameObject g in objects.ToArray())
                {
                    if (g.transform.parent == null && !g.keep)
                    {
                        DestroyNow(g);
                    }
                }
                SceneManager.active = next;
            }
        }

        /// <summary>
        /// Calls OnDisable where due but never OnDestroy, unlike Unity, which calls OnDestroy on
        /// the scripts of a destroyed object that had been active.
        /// </summary>
        static void DestroyNow(Object o)
        {
            if (o.destroyed)
            {
                return;
            }
            if (o is GameObject g)
            {
                if (g.inScene && g.activeInHierarchy)
                {
                    Deactivate(g);
                }
                g.transform.parentTransform?.children.Remove(g.transform);
                MarkDestroyed(g);
            }
            else if (o is Component c && !(c is Transform))
            {
                if (c is Behaviour b && b.awoken && b.enabled && c.go.inScene && c.go.activeInHierarchy)
                {
                    Call(b, "OnDisable");
                }
                c.go.components.Remove(c);
                c.destroyed = true;
            }
            else if (!(o is Component))
            {
                o.destroyed = true;
            }
        }

        static void MarkDestroyed(GameObject g)
        {
            g.destroyed = true;
            objects.Remove(g);
            foreach (Component c in g.components)
            {
                c.destroyed = true;
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                MarkDestroyed(child.go);
            }
        }

        internal static void SetInScene(GameObject g, bool inScene)
        {
            if (g.inScene != inScene)
            {
                g.inScene = inScene;
                if (inScene)
                {
                    objects.Add(g);
                }
                else
                {
                    objects.Remove(g);
                }
            }
            foreach (Transform child in g.transform.children)
            {
                SetInScene(child.go, inScene);
            }
        }

        /// <summary>
        /// Awake, then OnEnable, for a component that has just come alive in the scene.
        /// </summary>
        internal static void Wake(Component c)
        {
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
            }
            if (c is Behaviour b && b.enabled && !c.destroyed && c.go.activeInHierarchy)
            {
                Call(c, "OnEnable");
            }
        }

        internal static void Activate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (!g.activeInHierarchy)
                {
                    return;
                }
                Wake(c);
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.go.active)
                {
                    Activate(child.go);
                }
            }
        }

        internal static void Deactivate(GameObject g)
        {
            foreach (Component c in g.components.ToArray())
            {
                if (c is Behaviour b && b.awoken && b.enabled)
                {
                    Call(c, "OnDisable");
                }
            }
            foreach (Transform child in g.transform.children.ToArray())
            {
                if (child.go.active)
                {
                    Deactivate(child.go);
                }
            }
        }

        /// <summary>
        /// Calls a script's message method by name, private ones too; an exception is logged and
        /// the caller goes on, as in Unity.
        /// </summary>
        internal static void Call(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour))
            {
                return;
            }
            Type type = c.GetType();
            if (!methods.TryGetValue((type, name), out MethodInfo m))
            {
                for (Type t = type; m == null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
                }
                methods[(type, name)] = m;
            }
            if (m == null)
            {
                return;
            }
            try
            {
                m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
            }
            catch (TargetInvocationException e)
            {
                Log.WriteLine(e.InnerException);
            }
        }

        /// <summary>
        /// Copies the object and its children into the scene: every field of every component is
        /// copied, references into the original's own hierarchy point into the copy, all others
        /// are shared. The copy wakes before this returns.
        /// </summary>
        internal static T Instantiate<T>(T original, Transform parent, Vector3? position, Quaternion? rotation) where T : Object
        {
            GameObject source = original is Component oc ? oc.gameObject : original as GameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(source, map);
            copy.name = source.name + "(Clone)";
            foreach (KeyValuePair<Object, Object> pair in map.ToArray())
            {
                if (pair.Key is Component from && !(from is Transform))
                {
                    CopyFields(from, (Component)pair.Value, map);
                }
            }
            if (parent != null)
            {
                copy.transform.parentTransform = parent;
                parent.children.Add(copy.transform);
            }
            if (position.HasValue)
            {
                copy.transform.position = position.Value;
                copy.transform.rotation = rotation.Value;
            }
            SetInScene(copy, true);
            if (copy.activeInHierarchy)
            {
                Activate(copy);
            }
            return (T)map[original];
        }

        static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name, false) { tag = source.tag, layer = source.layer, active = source.active };
            if (source.transform is RectTransform)
            {
                copy.AddComponent<RectTransform>();
            }
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source.components.Skip(1))
            {
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.go = copy;
                copy.components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform.children)
            {
                GameObject childCopy = CopyTree(child.go, map);
                childCopy.transform.parentTransform = copy.transform;
                copy.transform.children.Add(childCopy.transform);
            }
            return copy;
        }

        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    // Every instance field is copied, private and non-serialized ones too, and a
                    // collection other than an array is shared by reference. Unity copies only
                    // serialized fields, gives the copy its own lists and leaves other fields as
                    // the constructor set them.
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
            }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
            {
                return mapped;
            }
            if (value is Array array)
            {
                Array copy = (Array)array.Clone();
                for (int i = 0; i < copy.Length; i++)
                {
                    copy.SetValue(Remap(copy.GetValue(i), map), i);
                }
                return copy;
            }
            return value;
        }
    }
}
