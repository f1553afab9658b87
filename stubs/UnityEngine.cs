// Stand-in for the Unity engine (UnityEngine): the host is not rebuilt. Only the members that the
// game calls, keeping Unity's order of Awake/OnEnable/Start/Update/LateUpdate, coroutines,
// Destroy at the end of the frame and "destroyed equals null". Engine is the host's entry.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;
        internal bool destroyed;

        public static bool operator ==(Object a, Object b) => a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);
        public static implicit operator bool(Object o) => o != null;

        /// <summary>
        /// Unlike Unity, no OnDisable or OnDestroy is called: at the end of the frame the object is
        /// only marked destroyed, removed and detached.
        /// </summary>
        public static void Destroy(Object o) => Engine.doomed.Add(o);

        public static T[] FindObjectsOfType<T>() where T : Object =>
            GameObject.all.Where(g => g.activeInHierarchy).SelectMany(g => g.components.Prepend<Object>(g)).OfType<T>().ToArray();

        // Clones the whole hierarchy; public fields that point inside it are pointed at the clone.
        public static T Instantiate<T>(T original) where T : Object
        {
            var source = original as GameObject ?? ((Component)(Object)original).gameObject;
            var map = new Dictionary<Object, Object>();
            var clone = Copy(source, null, map);
            foreach (var pair in map)
            {
                // Only public instance fields are copied, so private serialized fields keep their
                // defaults, unlike Unity, which copies those as well.
                foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
                {
                    var value = field.GetValue(pair.Key);
                    if (value is Events.UnityEvent)
                        continue;
                    if (value is Object[] array)
                    {
                        value = array = (Object[])array.Clone();
                        for (int i = 0; i < array.Length; i++)
                            array[i] = (Object)Remap(array[i]);
                    }
                    field.SetValue(pair.Value, Remap(value));
                }
            }
            object Remap(object value) => value is Object o && map.TryGetValue(o, out var mapped) ? mapped : value;
            clone.name = source.name + "(Clone)";
            clone.SetActive(source.activeSelf);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name, source.transform.GetType());
            copy.activeSelf = false;
            copy.transform.SetParent(parent);
            map[source] = copy;
            foreach (var component in source.components)
                map[component] = component is Transform ? copy.transform : copy.AddComponent(component.GetType());
            foreach (var child in source.transform.children)
                Copy(child.gameObject, copy.transform, map).activeSelf = child.gameObject.activeSelf;
            return copy;
        }
    }

    public class GameObject : Object
    {
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        public Transform transform;

        public GameObject(string name, params Type[] types)
        {
            this.name = name;
            all.Add(this);
            // Only RectTransform is taken from types; any other listed type is not added, unlike
            // Unity, which adds every component named.
            transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
        }

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            var wasActive = activeInHierarchy;
            activeSelf = value;
            // Deactivating calls no OnDisable here, unlike Unity; only a change to active runs
            // Awake and OnEnable.
            if (!wasActive)
                Engine.Enable(this);
        }

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            if (component is MonoBehaviour behaviour && activeInHierarchy)
                behaviour.Enable();
            return component;
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public T GetComponentInParent<T>() => GetComponent<T>() ?? (transform.parent == null ? default : transform.parent.GetComponentInParent<T>());
        public T GetComponentInChildren<T>() =>
            GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    }

    public class Transform : Component
    {
        Transform parentTransform;
        internal List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Vector3 localScale = Vector3.one;

        public Transform parent => parentTransform;
        public int childCount => children.Count;
        public Transform GetChild(int index) => children[index];

        /// <summary>
        /// The local position is kept, so the world position moves with the new parent; Unity's
        /// SetParent keeps the world position by default.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parentTransform?.children.Remove(this);
            parentTransform = parent;
            parent?.children.Add(this);
        }

        public Vector3 position
        {
            // Positions ignore localScale and rotation: a point is offset by its parent's position
            // only.
            get => parent == null ? localPosition : parent.TransformPoint(localPosition);
            set => localPosition = parent == null ? value : value - parent.position;
        }

        public Vector3 TransformPoint(Vector3 point) => position + point;
    }

    public class RectTransform : Transform
    {
    }

    public class Behaviour : Component
    {
        /// <summary>
        /// A plain field: setting it calls no OnEnable or OnDisable, unlike Unity's enabled
        /// property.
        /// </summary>
        public bool enabled = true;
        public bool isActiveAndEnabled => enabled && gameObject.activeInHierarchy;
    }

    public class MonoBehaviour : Behaviour
    {
        bool awoken;
        internal bool started;

        public void StartCoroutine(IEnumerator routine)
        {
            var running = new Engine.Routine { owner = this, routine = routine };
            if (running.Step())
                Engine.routines.Add(running);
        }

        internal void Enable()
        {
            if (!awoken)
            {
                awoken = true;
                Call("Awake");
            }
            if (enabled)
                Call("OnEnable");
        }

        internal void Call(string method)
        {
            var result = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, null, null);
            if (result is IEnumerator routine)
                StartCoroutine(routine);
        }
    }

    public class ScriptableObject : Object
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class CreateAssetMenuAttribute : Attribute
    {
        public string menuName;
    }

    public class WaitForSeconds
    {
        internal float until;
        public WaitForSeconds(float seconds) => until = Time.time + seconds;
    }

    public class WaitForEndOfFrame
    {
    }

    // The host's entry: it steps frames at a fixed time step and clicks buttons.
    public static class Engine
    {
        public const float step = 1 / 30f;
        internal static List<Object> doomed = new List<Object>();
        internal static List<Routine> routines = new List<Routine>();

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator routine;

            public bool Step() => owner && owner.gameObject.activeInHierarchy && routine.MoveNext();
            public bool Waits => routine.Current is WaitForEndOfFrame || routine.Current is WaitForSeconds w && w.until > Time.time;
        }

        public static void Reset()
        {
            GameObject.all.Clear();
            doomed.Clear();
            routines.Clear();
            Time.time = 0;
            Input.mousePosition = Vector3.zero;
            Input.mouseDown = false;
            Application.isMobilePlatform = false;
        }

        internal static void Enable(GameObject g)
        {
            if (!g.activeInHierarchy)
                return;
            foreach (var behaviour in g.components.OfType<MonoBehaviour>().ToList())
                behaviour.Enable();
            foreach (var child in g.transform.children.ToList())
                Enable(child.gameObject);
        }

        static void Run(Func<Routine, bool> isDue)
        {
            foreach (var running in routines.Where(isDue).ToList())
                if (!running.Step())
                    routines.Remove(running);
        }

        static void Call(List<MonoBehaviour> behaviours, string method)
        {
            foreach (var behaviour in behaviours.Where(b => b.isActiveAndEnabled && !b.destroyed))
                behaviour.Call(method);
        }

        public static void Frame()
        {
            Time.time += step;
            var behaviours = Object.FindObjectsOfType<MonoBehaviour>().Where(b => b.enabled).ToList();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            Call(behaviours, "Update");
            Run(r => !r.Waits);
            Call(behaviours, "LateUpdate");
            Run(r => r.routine.Current is WaitForEndOfFrame);
            foreach (var o in doomed.ToList())
                Remove(o);
            doomed.Clear();
        }

        public static void Wait(float seconds)
        {
            for (float t = 0; t < seconds; t += step)
                Frame();
        }

        // A click reaches only an active, enabled button.
        public static bool Click(string name)
        {
            var button = Object.FindObjectsOfType<UI.Button>().FirstOrDefault(b => b.gameObject.name == name && b.enabled);
            button?.onClick.Invoke();
            return button != null;
        }

        static void Remove(Object o)
        {
            o.destroyed = true;
            if (o is Component component)
                component.gameObject.components.Remove(component);
            if (o is GameObject g)
            {
                GameObject.all.Remove(g);
                g.transform.SetParent(null);
                foreach (var child in g.transform.children.ToList())
                    Remove(child.gameObject);
                g.components.ForEach(c => c.destroyed = true);
            }
        }
    }
}
