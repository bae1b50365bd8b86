// Part of the engine stand-in (stubs/UnityEngine): a plain replacement for the Unity engine, not the engine.
// The frame loop and the levels, which the host drives, and time, input, randomness and output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>The host's side of the stand-in: it gives the levels, loads one, feeds input and runs frames.</summary>
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<Object> toDestroy = new List<Object>();
        internal static double now;
        internal static string levelName = "";
        static int levelToLoad = -1;
        static KeyValuePair<string, Action>[] levels = new KeyValuePair<string, Action>[0];
        static readonly Dictionary<string, MethodInfo> messages = new Dictionary<string, MethodInfo>();

        /// <summary>Each level is a name and a builder that makes its objects in code.</summary>
        public static void SetLevels(params KeyValuePair<string, Action>[] list) { levels = list; }

        /// <summary>Replaces the loaded level with level index, at once.</summary>
        public static void LoadLevel(int index)
        {
            foreach (GameObject g in objects) Kill(g);
            objects.Clear();
            coroutines.Clear();
            toDestroy.Clear();
            levelName = levels[index].Key;
            levels[index].Value();
        }

        /// <summary>Keeps an object (and its children) out of the level, as a prefab that Instantiate copies.</summary>
        public static void MakePrefab(GameObject g)
        {
            g.prefab = true;
            foreach (Transform child in g.transform.children) MakePrefab(child.gameObject);
        }

        public static void Click(Vector2 pixel) { Input.mouseDown = true; Input.mousePosition = pixel; }
        public static void Touch(Vector2 pixel) { Input.touchList = new[] { new Touch { position = pixel, phase = TouchPhase.Began } }; }
        public static void Key(KeyCode key) { Input.keys.Add(key); }

        /// <summary>Calls OnDrawGizmosSelected of the object's behaviours, as the editor does for a selected object.</summary>
        public static void DrawGizmos(GameObject g)
        {
            foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) Send(b, "OnDrawGizmosSelected");
        }

        /// <summary>Runs one frame of deltaTime seconds.</summary>
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            now += deltaTime;
            foreach (MonoBehaviour b in Behaviours().Where(b => !b.awoken).ToList()) Awake(b);
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && !b.started).ToList())
            {
                b.started = true;
                IEnumerator routine = Send(b, "Start") as IEnumerator;
                if (routine != null) b.StartCoroutine(routine);
            }
            Call("Update");
            foreach (Coroutine c in coroutines.ToList())
                if (!c.done && c.owner && c.Ready) c.Step();
            coroutines.RemoveAll(c => c.done || !c.owner);
            // Rigidbodies only move by their velocity here, once per frame after coroutines. This
            // stub has no gravity, collisions or FixedUpdate, which Unity's physics does have.
            foreach (Rigidbody r in (Rigidbody[])Object.FindObjectsOfType(typeof(Rigidbody))) r.transform.position += r.velocity * deltaTime;
            Call("OnGUI");
            foreach (Object o in toDestroy.ToList()) Kill(o);
            toDestroy.Clear();
            objects.RemoveAll(g => g.destroyed);
            Input.Clear();
            if (levelToLoad >= 0) { int index = levelToLoad; levelToLoad = -1; LoadLevel(index); }
        }

        internal static void RequestLevel(int index) { levelToLoad = index; }

        internal static IEnumerable<GameObject> Level() { return objects.Where(g => !g.prefab); }

        static IEnumerable<MonoBehaviour> Behaviours()
        {
            return Level().Where(g => g.active).SelectMany(g => g.components.OfType<MonoBehaviour>()).Where(b => !b.destroyed);
        }

        internal static Object[] Components(Type type, IEnumerable<GameObject> from)
        {
            List<Component> found = from.SelectMany(g => g.components).Where(type.IsInstanceOfType).ToList();
            Array result = Array.CreateInstance(type, found.Count);
            for (int i = 0; i < found.Count; i++) result.SetValue(found[i], i);
            return (Object[])result;
        }

        static void Call(string message)
        {
            foreach (MonoBehaviour b in Behaviours().Where(b => b.enabled && b.started).ToList())
                if (!b.destroyed) Send(b, message);
        }

        static void Awake(MonoBehaviour b)
        {
            b.awoken = true;
            Send(b, "Awake");
        }

        // Messages are found by name, public or private, in the class or a base class.
        internal static object Send(MonoBehaviour b, string message)
        {
            string key = b.GetType().FullName + "." + message;
            MethodInfo method;
            if (!messages.TryGetValue(key, out method))
            {
                for (Type t = b.GetType(); method == null && t != null; t = t.BaseType)
                    method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                messages[key] = method;
            }
            if (method == null) return null;
            try { return method.Invoke(b, null); }
            catch (TargetInvocationException e) { Debug.LogError(e.InnerException); return null; }
        }

        static void Kill(Object o)
        {
            o.destroyed = true;
            if (o is GameObject g)
            {
                foreach (Transform child in g.transform.children.ToList()) Kill(child.gameObject);
                foreach (Component part in g.components) part.destroyed = true;
                g.transform.parent = null;
            }
            else if (o is Component c) c.gameObject.components.Remove(c);
        }

        // Copies a game object with its children and components; references inside the copied tree point to the copy.
        internal static GameObject Copy(GameObject original, Vector3 position, Quaternion rotation)
        {
            Dictionary<Object, Object> map = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, map);
            foreach (Component c in map.Values.OfType<Component>())
                for (Type t = c.GetType(); t != typeof(Component); t = t.BaseType)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        Object value = f.GetValue(c) as Object;
                        if (!ReferenceEquals(value, null) && map.ContainsKey(value)) f.SetValue(c, map[value]);
                    }
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            foreach (MonoBehaviour b in map.Values.OfType<MonoBehaviour>().ToList()) Awake(b);
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag, layer = original.layer, active = original.active };
            map[original] = copy;
            copy.components.Clear();
            foreach (Component c in original.components)
            {
                Component part = c.Clone();
                part.gameObject = copy;
                part.Copied();
                copy.components.Add(part);
                map[c] = part;
            }
            foreach (Transform child in original.transform.children)
                CopyTree(child.gameObject, map).transform.parent = copy.transform;
            return copy;
        }
    }

    public static class Application
    {
        static string assets;
        public static string loadedLevelName { get { return Engine.levelName; } }

        // Replaces the loaded level at the end of the frame.
        public static void LoadLevel(int index) { Engine.RequestLevel(index); }

        // The project's Assets/ folder, found upward from where the host runs.
        public static string dataPath
        {
            get
            {
                foreach (string start in new[] { Environment.CurrentDirectory, AppContext.BaseDirectory })
                    for (System.IO.DirectoryInfo d = new System.IO.DirectoryInfo(start); assets == null && d != null; d = d.Parent)
                        if (System.IO.Directory.Exists(System.IO.Path.Combine(d.FullName, "Assets"))) assets = System.IO.Path.Combine(d.FullName, "Assets");
                return assets;
            }
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float time { get { return (float)Engine.now; } }
    }

    public static class Screen
    {
        /// <summary>
        /// The screen is fixed at 640 by 480 in this stub, while Unity reports the real window or
        /// display size.
        /// </summary>
        public static int width { get { return 640; } }
        public static int height { get { return 480; } }
    }

    public enum KeyCode
    {
        None, Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Space, Return, Escape, LeftShift, RightShift
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    /// <summary>What the host set down for this frame; it holds for that frame only.</summary>
    public static class Input
    {
        internal static bool mouseDown;
        internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
        internal static Touch[] touchList = new Touch[0];

        public static Vector3 mousePosition { get; internal set; }
        public static Touch[] touches { get { return (Touch[])touchList.Clone(); } }
        public static int touchCount { get { return touchList.Length; } }
        public static bool anyKeyDown { get { return keys.Count > 0 || mouseDown; } }
        public static Touch GetTouch(int index) { return touchList[index]; }
        /// <summary>
        /// Only button 0 can be down in this stub, since Click only sets the left button. Unity
        /// also reports buttons 1 and 2.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
        public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

        // "1" is Alpha1, "a" is A.
        public static bool GetKeyDown(string name)
        {
            KeyCode key;
            if (name.Length == 1 && char.IsDigit(name[0])) name = "Alpha" + name;
            // An unknown key name gives false here, where Unity throws an ArgumentException.
            return Enum.TryParse(name.Replace(" ", ""), true, out key) && keys.Contains(key);
        }

        internal static void Clear()
        {
            mouseDown = false;
            keys.Clear();
            touchList = new Touch[0];
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // Excludes max, and gives min when max is not above it.
        public static int Range(int min, int max) { return max <= min ? min : random.Next(min, max); }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.Out.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine(message); }
        /// <summary>
        /// DrawRay draws nothing in this stub. Unity draws the ray as a line in the Scene view.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 direction) { }
    }
}
