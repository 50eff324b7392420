// Stand-in for the Unity engine: the host's frame loop, Time, Input, Application, Debug.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<(Object obj, float time)> pendingDestroy = new List<(Object, float)>();
        static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        public static int exceptions { get; private set; }

        public static void Reset()
        {
            objects.Clear();
            pendingDestroy.Clear();
            contacts.Clear();
            exceptions = 0;
            Time.Reset();
            Input.Reset();
            Application.quitRequested = false;
        }

        public static void MarkPrefab(GameObject gameObject) => gameObject.prefab = true;

        public static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.inScene && g.activeInHierarchy).ToList();
        internal static IEnumerable<T> ActiveComponents<T>() => ActiveObjects().SelectMany(g => g.components).OfType<T>();

        /// <summary>
        /// Each frame calls only Start, Update and the collision messages, unlike Unity, which also
        /// calls Awake, OnEnable, FixedUpdate and LateUpdate.
        /// </summary>
        public static void Frame(float seconds)
        {
            Time.Advance(seconds);
            var behaviours = ActiveComponents<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in behaviours.Where(b => !b.started && b.isActiveAndEnabled && !b.destroyed))
            {
                b.started = true;
                Call(b, "Start");
            }
            foreach (MonoBehaviour b in behaviours.Where(b => b.started && b.isActiveAndEnabled && !b.destroyed))
                Call(b, "Update");
            Collide();
            foreach (Component c in ActiveComponents<Component>().ToList())
            {
                // Bodies only move by their velocity; unlike in Unity, no gravity or drag acts on
                // them.
                if (c is Rigidbody body) body.transform.position += body.velocity * Time.deltaTime;
                if (c is AudioSource source) source.Advance(Time.unscaledDeltaTime);
            }
            DestroyDue();
            Input.EndFrame();
        }

        /// <summary>
        /// Any two overlapping colliders get OnCollisionEnter and then OnCollisionStay, with or
        /// without a Rigidbody, and OnCollisionExit is never sent. Unity needs a Rigidbody on one
        /// side for these messages and sends OnCollisionExit when contact ends.
        /// </summary>
        static void Collide()
        {
            var leaving = pendingDestroy.Where(p => p.time <= 0).Select(p => p.obj).ToHashSet(ReferenceEqualityComparer.Instance);
            var colliders = ActiveObjects().Where(g => !leaving.Contains(g))
                .SelectMany(g => g.components).OfType<Collider>().OrderBy(c => c.id).ToList();
            var touching = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                    if (colliders[i].Overlaps(colliders[j]))
                        touching.Add((colliders[i], colliders[j]));
            foreach (var (a, b) in touching)
            {
                string message = contacts.Contains((a, b)) ? "OnCollisionStay" : "OnCollisionEnter";
                foreach (MonoBehaviour m in a.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(m, message, new Collision(b));
                foreach (MonoBehaviour m in b.gameObject.components.OfType<MonoBehaviour>().ToList())
                    Call(m, message, new Collision(a));
            }
            contacts = touching;
        }

        static void DestroyDue()
        {
            var due = new List<Object>();
            for (int i = pendingDestroy.Count - 1; i >= 0; i--)
            {
                var (obj, time) = pendingDestroy[i];
                time -= Time.deltaTime;
                if (time <= 0) { due.Add(obj); pendingDestroy.RemoveAt(i); }
                else pendingDestroy[i] = (obj, time);
            }
            foreach (Object obj in due)
                DestroyNow(obj);
        }

        static void DestroyNow(Object obj)
        {
            if (obj is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList())
                    DestroyNow(child.gameObject);
                g.transform.parent?.children.Remove(g.transform);
                foreach (Component c in g.components)
                    c.destroyed = true;
                objects.Remove(g);
            }
            else if (obj is Component c && !(obj is Transform))
                c.gameObject.components.Remove(c);
            obj.destroyed = true;
        }

        static void Call(MonoBehaviour behaviour, string name, params object[] args)
        {
            var key = (behaviour.GetType(), name);
            if (!methods.TryGetValue(key, out MethodInfo method))
                methods[key] = method = behaviour.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method is null) return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : args);
            }
            catch (TargetInvocationException e)
            {
                exceptions++;
                Exception x = e.InnerException;
                Console.WriteLine($"{x.GetType().Name}: {x.Message}\n  at {behaviour.GetType().Name}.{name} ({behaviour.name})\n{x.StackTrace?.Split('\n')[0]}");
            }
        }

        internal static GameObject Clone(GameObject original)
        {
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var copies = new List<Component>();
            GameObject root = CopyTree(original, null, map, copies);
            root.name = original.name + "(Clone)";
            foreach (Component c in copies)
                Remap(c, map);
            return root;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<object, object> map, List<Component> copies)
        {
            var g = new GameObject(original.name, original.transform.GetType()) { tag = original.tag };
            g.SetActive(original.activeSelf);
            g.transform.parent = parent;
            g.transform.localPosition = original.transform.localPosition;
            g.transform.localRotation = original.transform.localRotation;
            g.transform.localScale = original.transform.localScale;
            map[original] = g;
            map[original.transform] = g.transform;
            foreach (Component c in original.components.Where(c => !(c is Transform)))
            {
                var copy = (Component)c.Copy();
                copy.owner = g;
                copy.Copied();
                g.components.Add(copy);
                map[c] = copy;
                copies.Add(copy);
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, g.transform, map, copies);
            return g;
        }

        // References that point inside the copied tree point to the copies; arrays are copied.
        static void Remap(Component copy, Dictionary<object, object> map)
        {
            for (Type t = copy.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = f.GetValue(copy);
                    if (value is Object && map.TryGetValue(value, out object mapped))
                        f.SetValue(copy, mapped);
                    else if (value is Array array)
                    {
                        var copied = (Array)array.Clone();
                        for (int i = 0; i < copied.Length; i++)
                            if (copied.GetValue(i) is Object o && map.TryGetValue(o, out object m))
                                copied.SetValue(m, i);
                        f.SetValue(copy, copied);
                    }
                }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float time { get; private set; }
        public static float timeScale = 1;
        /// <summary>
        /// Fixed at 0.02 here, while Unity lets it be set.
        /// </summary>
        public static readonly float fixedDeltaTime = 0.02f;

        internal static void Advance(float seconds)
        {
            unscaledDeltaTime = seconds;
            deltaTime = seconds * timeScale;
            time += deltaTime;
        }

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = time = 0;
            timeScale = 1;
        }
    }

    /// <summary>
    /// Only these key names exist here, unlike Unity's full KeyCode list.
    /// </summary>
    public enum KeyCode
    {
        A, D, E, F, H, I, J, L, O, Q, R, S, T, U, W, Y, Space, Escape, LeftControl,
        LeftArrow, RightArrow, UpArrow, F3, F5, Keypad4, Keypad6, Keypad7, Keypad8, Keypad9, KeypadPlus, KeypadMinus
    }

    // The host sets held keys, released keys, mouse position and buttons, axes and typed text;
    // releases and typed text last one frame.
    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), released = new HashSet<KeyCode>();
        static readonly bool[] buttons = new bool[3], buttonsUp = new bool[3];
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static Vector3 mousePosition { get; set; }
        public static string inputString { get; private set; } = "";

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => released.Contains(key);
        public static bool GetMouseButton(int button) => buttons[button];
        public static bool GetMouseButtonUp(int button) => buttonsUp[button];
        /// <summary>
        /// An axis the host never set reads 0 here; Unity throws for an axis name not set up in its
        /// input settings.
        /// </summary>
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0;

        public static void SetKey(KeyCode key, bool down)
        {
            if (down) held.Add(key);
            else { held.Remove(key); released.Add(key); }
        }

        public static void SetMouseButton(int button, bool down)
        {
            buttonsUp[button] = buttons[button] && !down;
            buttons[button] = down;
        }

        public static void SetAxis(string axisName, float value) => axes[axisName] = value;
        public static void Type(string text) => inputString += text;

        internal static void EndFrame()
        {
            released.Clear();
            Array.Clear(buttonsUp);
            inputString = "";
        }

        internal static void Reset()
        {
            EndFrame();
            held.Clear();
            Array.Clear(buttons);
            axes.Clear();
            mousePosition = Vector3.zero;
        }
    }

    public static class Application
    {
        public static bool quitRequested { get; internal set; }
        /// <summary>
        /// Quit only raises a flag that the host's command loop checks, while Unity closes the
        /// player.
        /// </summary>
        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HeaderAttribute : Attribute
    {
        public readonly string header;
        public HeaderAttribute(string header) { this.header = header; }
    }
}
