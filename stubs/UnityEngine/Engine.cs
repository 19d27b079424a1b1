// Stand-in for the Unity engine, not the engine: objects, components, the hierarchy and the player
// loop (scene load, frames, coroutines, deferred Destroy), holding only what the game's scripts and
// the example call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        /// <summary>A deep copy of the prefab with fresh components, woken at once and put in the scene.</summary>
        public static T Instantiate<T>(T original, Vector2 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? ((Component)(Object)original).gameObject;
            GameObject copy = source.Copy();
            copy.name = source.name + "(Clone)";
            PlayerLoop.roots.Add(copy);
            if (copy.activeSelf) copy.Activate();
            return (T)(original is GameObject ? copy : (Object)copy.components[source.components.IndexOf((Component)(Object)original)]);
        }

        /// <summary>The components of that type on the scene's active objects.</summary>
        public static T[] FindObjectsOfType<T>() => PlayerLoop.Active().SelectMany(o => o.components.OfType<T>()).ToArray();

        /// <summary>The object leaves the scene at the end of the frame.</summary>
        public static void Destroy(Object obj)
        {
            PlayerLoop.destroyed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag = "Untagged";
        public Transform transform { get; private set; }
        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        /// <summary>A RectTransform among the types takes the place of the Transform.</summary>
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            transform = (Transform)AddComponent(components.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
            foreach (Type type in components.Where(t => t != typeof(RectTransform)))
                AddComponent(type);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        private Component AddComponent(Type type)
        {
            Component component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        /// <summary>Finds an active object of the scene by its name or by the end of its path.</summary>
        public static GameObject Find(string name) => PlayerLoop.Active().FirstOrDefault(o => ("/" + o.Path()).EndsWith("/" + name));

        internal string Path() => transform.parent == null ? name : transform.parent.gameObject.Path() + "/" + name;

        /// <summary>Showing an object of the scene wakes it the first time and enables it each time.</summary>
        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            if (value && activeInHierarchy && PlayerLoop.roots.Contains(transform.root.gameObject)) Activate();
        }

        internal void Activate()
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
            {
                if (PlayerLoop.awoken.Add(behaviour)) behaviour.Call("Awake");
                if (behaviour.enabled) behaviour.Call("OnEnable");
            }
            foreach (Transform child in transform)
                if (child.gameObject.activeSelf) child.gameObject.Activate();
        }

        /// <summary>
        /// A message that no script has a method for is silently ignored here, while Unity by
        /// default logs an error when nothing receives it.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
                behaviour.Call(methodName, value);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
            copy.components.Clear();
            foreach (Component component in components)
            {
                Component fresh = component.Copy();
                fresh.gameObject = copy;
                copy.components.Add(fresh);
            }
            copy.transform = (Transform)copy.components[0];
            foreach (Transform child in transform)
                child.gameObject.Copy().transform.SetParent(copy.transform, false);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public override string name { get => gameObject.name; set => gameObject.name = value; }
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() => gameObject.GetComponent<T>();
        internal virtual Component Copy() => (Component)MemberwiseClone();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>Calls the script's method of that name, when it has one.</summary>
        internal object Call(string method, params object[] args)
        {
            MethodInfo info = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            return PlayerLoop.Logged(() => info?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null));
        }

        /// <summary>
        /// Returns nothing here; Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(string methodName) => PlayerLoop.Start(this, methodName, (IEnumerator)Call(methodName));

        public void StartCoroutine(IEnumerator routine) => PlayerLoop.Start(this, null, routine);

        public void StopCoroutine(string methodName) => PlayerLoop.coroutines.RemoveAll(c => c.owner == this && c.name == methodName);

        public void StopAllCoroutines() => PlayerLoop.coroutines.RemoveAll(c => c.owner == this);
    }

    public class Transform : Component, IEnumerable
    {
        private List<Transform> children = new List<Transform>();
        public Transform parent { get; private set; }
        public Transform root => parent == null ? this : parent.root;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>Follows a relative path of names, through inactive children too.</summary>
        public Transform Find(string path) => path.Split('/').Aggregate(this, (t, part) => t?.children.FirstOrDefault(c => c.name == part));
        public Transform FindChild(string path) => Find(path);

        /// <summary>
        /// A null parent throws here, while Unity makes the object a root; worldPositionStays is
        /// ignored.
        /// </summary>
        public void SetParent(Transform newParent, bool worldPositionStays = true)
        {
            Detach();
            parent = newParent;
            newParent.children.Add(this);
        }

        internal void Detach()
        {
            parent?.children.Remove(this);
            PlayerLoop.roots.Remove(gameObject);
        }

        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        internal override Component Copy()
        {
            Transform copy = (Transform)base.Copy();
            copy.children = new List<Transform>();
            copy.parent = null;
            return copy;
        }
    }

    public class RectTransform : Transform
    {
        public enum Axis { Horizontal, Vertical }
        public Vector2 anchoredPosition;
        public Vector2 sizeDelta;

        public void SetSizeWithCurrentAnchors(Axis axis, float size)
        {
            if (axis == Axis.Horizontal) sizeDelta.x = size; else sizeDelta.y = size;
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        internal static float time;
        internal static int frameCount;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForFixedUpdate { }

    /// <summary>The engine's part: loading a scene, running frames and coroutines.</summary>
    public static class PlayerLoop
    {
        internal class Coroutine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator routine;
            public float resumeAt;
            public int frame;
        }

        /// <summary>Each frame lasts 1/64 s, which floats add up exactly.</summary>
        public const float FrameTime = 1f / 64;
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly HashSet<MonoBehaviour> awoken = new HashSet<MonoBehaviour>(), started = new HashSet<MonoBehaviour>();
        internal static readonly List<GameObject> destroyed = new List<GameObject>();

        /// <summary>Makes the built objects the scene, in this order, and wakes what is active.</summary>
        public static void Load(params GameObject[] sceneRoots)
        {
            roots.Clear(); coroutines.Clear(); awoken.Clear(); started.Clear(); destroyed.Clear();
            Time.time = 0;
            roots.AddRange(sceneRoots);
            foreach (GameObject root in sceneRoots)
                if (root.activeSelf) root.Activate();
        }

        internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Active);

        private static IEnumerable<GameObject> Active(GameObject o) => o.activeSelf
            ? new[] { o }.Concat(o.transform.Cast<Transform>().SelectMany(t => Active(t.gameObject)))
            : Enumerable.Empty<GameObject>();

        /// <summary>As in the engine, what a script throws is logged and the frame goes on.</summary>
        internal static T Logged<T>(Func<T> script)
        {
            try
            {
                return script();
            }
            catch (Exception e)
            {
                Debug.Log("error: " + e.Message);
                return default;
            }
        }

        internal static void Start(MonoBehaviour owner, string name, IEnumerator routine)
        {
            Coroutine coroutine = new Coroutine { owner = owner, name = name, routine = routine };
            coroutines.Add(coroutine);
            Step(coroutine);
        }

        private static void Step(Coroutine coroutine)
        {
            if (!Logged(coroutine.routine.MoveNext))
            {
                coroutines.Remove(coroutine);
                return;
            }
            coroutine.frame = Time.frameCount;
            // Any yield other than WaitForSeconds, including WaitForFixedUpdate, resumes on the
            // next frame here; in Unity, WaitForFixedUpdate waits for the next physics step.
            coroutine.resumeAt = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
        }

        /// <summary>Start before a component's first Update, Update, coroutines, then Destroy.</summary>
        public static void Frame()
        {
            Time.frameCount++;
            // deltaTime is always FrameTime here, while Unity measures each frame's real length.
            Time.deltaTime = FrameTime;
            Time.time += FrameTime;
            MonoBehaviour[] running = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour behaviour in running)
                if (behaviour.enabled && started.Add(behaviour)) behaviour.Call("Start");
            foreach (MonoBehaviour behaviour in running)
                if (behaviour.enabled && behaviour.gameObject.activeInHierarchy) behaviour.Call("Update");
            foreach (Coroutine coroutine in coroutines.ToList())
            {
                if (!coroutine.owner.gameObject.activeInHierarchy) coroutines.Remove(coroutine);
                else if (coroutines.Contains(coroutine) && Time.frameCount > coroutine.frame && Time.time >= coroutine.resumeAt) Step(coroutine);
            }
            foreach (GameObject gone in destroyed) gone.transform.Detach();
            destroyed.Clear();
        }
    }
}
