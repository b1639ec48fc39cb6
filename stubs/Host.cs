// Stand-in for the engine's player loop: the one loaded scene, frames of 1/60 s, the lifecycle
// messages, SendMessage, Invoke and coroutines, end-of-frame destroy and scene loads, plain
// physics, and the host's input (keys, taps). Unity's rules kept plain; not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace StandIn
{
    public static class Host
    {
        /// <summary>
        /// Each frame advances scaled time by this fixed 1/60 s times timeScale, unlike Unity,
        /// where deltaTime follows the real time each frame took.
        /// </summary>
        public const float Step = 1f / 60;

        /// <summary>The builder of each scene, by the name that the game loads it by.</summary>
        public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
        /// <summary>What OnGUI drew in the last frame.</summary>
        public static readonly List<string> Drawn = new List<string>();
        public static TextWriter Out = Console.Out;
        /// <summary>Where PlayerPrefs are kept; null keeps them in memory.</summary>
        public static string PrefsFile;

        internal static string scene, pendingScene;
        internal static double time;
        internal static bool quit, building;
        internal static HashSet<KeyCode> keysDown = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
        internal static Vector2? tap;

        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<Object> doomed = new List<Object>();
        static readonly List<Timer> timers = new List<Timer>();
        static readonly Dictionary<(Type, string), MethodInfo[]> methods = new Dictionary<(Type, string), MethodInfo[]>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static KeyCode? pressed;
        static Vector2? pendingTap;
        static int frame;

        public static string Scene => scene;
        public static bool QuitRequested => quit;
        public static IEnumerable<GameObject> Objects => objects.ToArray();

        /// <summary>Forgets the scene, the clock, the input and the prefs (read again from PrefsFile).</summary>
        public static void Reset()
        {
            Clear();
            timers.Clear(); Drawn.Clear();
            scene = pendingScene = null; pressed = null; pendingTap = tap = null;
            keysDown.Clear(); keysUp.Clear();
            time = 0; frame = 0; quit = false;
            Time.timeScale = 1;
            PlayerPrefs.Load();
        }

        /// <summary>The named object of the scene, active or not.</summary>
        public static GameObject Find(string name) => objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy) ?? objects.FirstOrDefault(g => g.name == name);

        /// <summary>Builds the named scene in place of the loaded one.</summary>
        public static void Load(string name)
        {
            Clear();
            timers.RemoveAll(t => !Object.Alive(t.owner));
            building = true;
            try { Scenes[name](); } finally { building = false; }
            scene = name;
            foreach (var g in objects.Where(g => g.transform.parent == null).ToArray()) Activate(g);
        }

        static void Clear()
        {
            foreach (var g in objects) g.destroyed = true;
            objects.Clear(); doomed.Clear(); touching.Clear();
        }

        /// <summary>Takes an object out of the scene, to be copied by Instantiate.</summary>
        public static GameObject Prefab(GameObject g)
        {
            foreach (var o in Tree(g)) { o.inScene = false; objects.Remove(o); }
            return g;
        }

        public static void PressKey(KeyCode key) => pressed = key;
        public static void Tap(float x, float y) => pendingTap = new Vector2(x, y);

        public static void Run(float seconds)
        {
            for (int n = (int)Math.Round(seconds / Step); n > 0 && !quit; n--) Frame();
        }

        public static void Frame()
        {
            frame++;
            Time.deltaTime = Step * Time.timeScale;
            time += Time.deltaTime;
            keysUp = keysDown;
            keysDown = pressed == null ? new HashSet<KeyCode>() : new HashSet<KeyCode> { pressed.Value };
            pressed = null;
            tap = pendingTap;
            pendingTap = null;

            foreach (var b in Live()) if (b.live && !b.started) { b.started = true; Call(b, "Start"); }
            Physics();
            Each("Update");
            foreach (var t in timers.ToArray()) if (timers.Contains(t)) t.Tick();
            Each("LateUpdate");
            Drawn.Clear();
            // OnGUI is called once per frame here. Unity calls it at least twice per frame, for
            // the layout and repaint events, and again for input events.
            foreach (var b in Live()) if (b.live && b.started) { GUI.matrix = Matrix4x4.identity; Call(b, "OnGUI"); }
            tap = null;

            foreach (var o in doomed.ToArray()) Remove(o);
            doomed.Clear();
            if (pendingScene != null) { var next = pendingScene; pendingScene = null; Load(next); }
        }

        static void Each(string message)
        {
            foreach (var b in Live()) if (b.live && b.started) Call(b, message);
        }

        static IEnumerable<Behaviour> Live() =>
            objects.ToArray().SelectMany(g => g.components.ToArray()).OfType<Behaviour>().Where(b => b.live && !b.IsDestroyed).ToArray();

        internal static IEnumerable<GameObject> ActiveObjects() => objects.Where(g => g.activeInHierarchy);

        internal static IEnumerable<Collider> Colliders() =>
            objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).ToArray();

        static IEnumerable<GameObject> Tree(GameObject g) =>
            new[] { g }.Concat(g.transform.children.ToArray().SelectMany(c => Tree(c.gameObject)));

        static Transform Root(Transform t) => t.parent == null ? t : Root(t.parent);

        // ---- objects and lifecycle ----

        internal static void Join(GameObject g)
        {
            g.inScene = true;
            objects.Add(g);
        }

        internal static void Added(Component c)
        {
            if (!building && c is Behaviour && c.gameObject.activeInHierarchy) Activate(c.gameObject);
        }

        internal static void ActiveChanged(GameObject g)
        {
            if (building) return;
            if (g.activeInHierarchy) Activate(g);
            else foreach (var b in Tree(g).SelectMany(o => o.components).OfType<Behaviour>()) b.live = false;
        }

        internal static void Enable(Behaviour b)
        {
            if (!building && b.awoken && b.gameObject.activeInHierarchy && !b.live) { b.live = true; Call(b, "OnEnable"); }
        }

        /// <summary>Awake when a component is first active, then OnEnable each time it comes on.</summary>
        static void Activate(GameObject root)
        {
            foreach (var g in Tree(root).Where(g => g.activeInHierarchy))
                foreach (var b in g.components.OfType<Behaviour>().ToArray())
                {
                    if (!b.awoken) { b.awoken = true; Call(b, "Awake"); }
                    if (b.enabled && !b.live && g.activeInHierarchy) { b.live = true; Call(b, "OnEnable"); }
                }
        }

        internal static void Destroy(Object o)
        {
            if (Object.Alive(o)) doomed.Add(o);
        }

        static void Remove(Object o)
        {
            if (o is Component c) { c.destroyed = true; c.gameObject.components.Remove(c); return; }
            var g = (GameObject)o;
            g.transform.parent?.children.Remove(g.transform);
            foreach (var d in Tree(g)) { d.destroyed = true; objects.Remove(d); }
            timers.RemoveAll(t => !Object.Alive(t.owner));
        }

        /// <summary>Copies an object with its children and components; references inside the copy point at the copy.</summary>
        internal static T Instantiate<T>(T original, Vector3 position) where T : Object
        {
            var source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            bool was = building;
            building = true;
            var copy = Copy(source, null, map);
            copy.name = source.name + "(Clone)";
            foreach (var c in map.Values.OfType<Component>()) Remap(c, map);
            building = was;
            copy.transform.position = position;
            if (!building) Activate(copy);
            return (T)map[original];
        }

        static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(source.name) { tag = source.tag };
            copy.SetActive(source.activeSelf);
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.parent = parent;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localEulerAngles = source.transform.localEulerAngles;
            foreach (var c in source.components.Where(c => !(c is Transform)))
            {
                var k = (Component)c.CloneFields();
                if (k is Behaviour b) b.awoken = b.live = b.started = false;
                copy.Attach(k);
                map[c] = k;
            }
            foreach (var child in source.transform.children) Copy(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Component c, Dictionary<Object, Object> map)
        {
            for (var type = c.GetType(); type != typeof(Component); type = type.BaseType)
                foreach (var f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.GetValue(c) is Object o && map.TryGetValue(o, out var mapped)) f.SetValue(c, mapped);
                    else if (f.GetValue(c) is Object[] array && typeof(Object).IsAssignableFrom(f.FieldType.GetElementType()))
                    {
                        var copy = (Object[])array.Clone();
                        for (int i = 0; i < copy.Length; i++) if (copy[i] != null && map.TryGetValue(copy[i], out var m)) copy[i] = m;
                        f.SetValue(c, copy);
                    }
                }
        }

        // ---- messages ----

        static MethodInfo[] Methods(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found))
            {
                var list = new List<MethodInfo>();
                for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    list.AddRange(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .Where(m => m.Name == name && m.GetParameters().Length <= 1 && list.All(k => k.GetBaseDefinition() != m.GetBaseDefinition())));
                methods[(type, name)] = found = list.ToArray();
            }
            return found;
        }

        static MethodInfo Receiver(Component c, string name, object arg) =>
            Methods(c.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == 1 && arg != null && m.GetParameters()[0].ParameterType.IsInstanceOfType(arg))
            ?? Methods(c.GetType(), name).FirstOrDefault(m => m.GetParameters().Length == 0);

        static void Call(Component c, string name, object arg = null)
        {
            var m = Receiver(c, name, arg);
            if (m != null) Invoke(c, m, arg);
        }

        static void Invoke(Component c, MethodInfo m, object arg)
        {
            try
            {
                var result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                if (result is IEnumerator routine && c is MonoBehaviour mb) StartCoroutine(mb, routine);
            }
            catch (TargetInvocationException e)
            {
                // As in Unity, a script's exception is printed and the frame goes on.
                Out.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message + " (" + c.GetType().Name + "." + m.Name + ")");
            }
        }

        internal static void Send(GameObject g, string name, object arg, bool needsReceiver)
        {
            bool received = false;
            foreach (var c in g.components.ToArray())
            {
                var m = c is MonoBehaviour ? Receiver(c, name, arg) : null;
                if (m == null) continue;
                received = true;
                Invoke(c, m, arg);
            }
            if (!received && needsReceiver) Debug.LogError("SendMessage " + name + " has no receiver!");
        }

        // ---- Invoke and coroutines, on scaled time ----

        sealed class Timer
        {
            public MonoBehaviour owner;
            public string method;
            public IEnumerator routine;
            public double due;
            public float repeat = -1;
            public int frame;

            public void Tick()
            {
                if (Host.frame <= frame || time < due - 1e-6) return;
                if (routine != null) { Resume(); return; }
                if (repeat >= 0) due += repeat; else timers.Remove(this);
                Call(owner, method);
            }

            public void Resume()
            {
                object current;
                try
                {
                    if (!routine.MoveNext()) { timers.Remove(this); return; }
                    current = routine.Current;
                }
                catch (Exception e)
                {
                    timers.Remove(this);
                    Out.WriteLine(e.GetType().Name + ": " + e.Message + " (" + owner.GetType().Name + " coroutine)");
                    return;
                }
                frame = Host.frame;
                // Only WaitForSeconds delays a coroutine here. Any other yielded value, including
                // a nested coroutine's Coroutine, resumes it the next frame, whereas Unity waits
                // for a yielded coroutine to finish.
                due = current is WaitForSeconds wait ? time + wait.seconds : 0;
            }
        }

        internal static void Invoke(MonoBehaviour owner, string method, float delay, float repeat) =>
            timers.Add(new Timer { owner = owner, method = method, due = time + delay, repeat = repeat, frame = frame - 1 });

        internal static void CancelInvoke(MonoBehaviour owner) => timers.RemoveAll(t => t.owner == (object)owner && t.routine == null);

        internal static bool IsInvoking(MonoBehaviour owner, string method) => timers.Exists(t => t.owner == (object)owner && t.method == method);

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            var timer = new Timer { owner = owner, routine = routine };
            timers.Add(timer);
            timer.Resume();
            return new Coroutine();
        }

        // ---- plain physics ----

        static void Physics()
        {
            foreach (var body in objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Rigidbody>()).ToArray())
                body.transform.position = body.transform.position + body.velocity * Time.deltaTime;

            var boxes = Colliders().ToArray();
            var now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < boxes.Length; i++)
                for (int j = i + 1; j < boxes.Length; j++)
                {
                    Collider a = boxes[i], b = boxes[j];
                    if (Root(a.transform) == Root(b.transform) || !Overlap(a, b)) continue;
                    now.Add((a, b));
                    if (touching.Contains((a, b))) continue;
                    // Any overlapping pair of active boxes gets only an Enter message, once, until
                    // the two part. Unity sends these messages only when at least one of the pair
                    // has a Rigidbody, and it also sends Stay and Exit messages.
                    if (a.isTrigger || b.isTrigger)
                    {
                        Send(a.gameObject, "OnTriggerEnter", b, false);
                        Send(b.gameObject, "OnTriggerEnter", a, false);
                    }
                    else
                    {
                        Send(a.gameObject, "OnCollisionEnter", new Collision(b.gameObject), false);
                        Send(b.gameObject, "OnCollisionEnter", new Collision(a.gameObject), false);
                    }
                }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }
    }
}
