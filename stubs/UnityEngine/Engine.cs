// Stand-in for the Unity engine: the host's side. It keeps the scene, runs a frame (Start, Update,
// coroutines, physics, LateUpdate, OnGUI), loads levels through the host's builder, and takes the
// host's input, network switch and quit. The physics is the least that lets the run play.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    // The phone's connection, as the host sets it.
    public enum Connection
    {
        On,
        Off,
        Slow
    }

    public static class Engine
    {
        const float Gravity = 9.81f;
        // Bodies are pushed out to this gap, and boxes this close still touch.
        const float Skin = 0.001f, ContactOffset = 0.01f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time, sinceLoad;
        internal static int pendingLevel = -1;
        internal static bool quitting;
        internal static Vector2? click;
        static int frame;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public Coroutine handle = new Coroutine();
            public object wait;
            public int frame;
            public double until;
        }

        // The host builds level n: its objects, components and public fields.
        public static Action<int> BuildLevel;
        public static Connection Network = Connection.On;
        // Where PlayerPrefs last between starts; with none, they are in memory.
        public static string PrefsFile;
        public static int Level { get; private set; }
        public static bool HasQuit { get; private set; }
        // The controls drawn in the last frame: the screen.
        public static readonly List<Control> Drawn = new List<Control>();
        public static IEnumerable<GameObject> Objects => objects.Where(o => !o.kept);

        // A prefab: kept out of the scene until it is instantiated.
        public static GameObject Prefab(string name)
        {
            return new GameObject(name, false);
        }

        // Input for the next frame.
        public static void Finger(TouchPhase phase, float x, float y)
        {
            var position = new Vector2(x, y);
            var last = lastTouch ?? position;
            Input.touch = new Touch { phase = phase, position = position, deltaPosition = new Vector2(x - last.x, y - last.y) };
            lastTouch = position;
        }

        static Vector2? lastTouch;

        // A click at a GUI pixel (origin top left); the mouse sees it with the origin bottom left.
        public static void Click(float x, float y)
        {
            click = new Vector2(x, y);
            Input.mouseDown = true;
            Input.mouse = new Vector2(x, Screen.height - y);
        }

        public static void Press(KeyCode key)
        {
            Input.key = key;
        }

        public static void Wheel(float delta)
        {
            Input.wheel = delta;
        }

        // A fresh start of the app: nothing in the scene, no preferences, no time.
        public static void Reset()
        {
            foreach (var o in objects.ToList())
            {
                Destroy(o);
            }
            routines.Clear();
            PlayerPrefs.Clear();
            time = sinceLoad = 0;
            frame = 0;
            Time.timeScale = 1;
            pendingLevel = -1;
            quitting = HasQuit = false;
            Network = Connection.On;
            Drawn.Clear();
            ClearInput();
            lastTouch = null;
        }

        // Destroys every scene object but the kept ones, builds the level and wakes its scripts.
        public static void LoadLevel(int level)
        {
            pendingLevel = -1;
            foreach (var o in Objects.ToList())
            {
                Destroy(o);
            }
            Level = level;
            sinceLoad = 0;
            Console.WriteLine("level: " + level);
            BuildLevel(level);
            Awake(objects.ToList());
        }

        /// <summary>
        /// Physics runs once a frame with the same step, after Update and the coroutines. Unity
        /// steps physics on its own fixed timestep before Update.
        /// </summary>
        public static void Frame()
        {
            frame++;
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            sinceLoad += Time.deltaTime;
            foreach (var script in Scripts())
            {
                if (!script.started && script.enabled && !script.gameObject.destroyed)
                {
                    script.started = true;
                    if (Send(script, "Start") is IEnumerator routine)
                    {
                        script.StartCoroutine(routine);
                    }
                }
            }
            Each("Update");
            foreach (var routine in routines.ToList())
            {
                if (routine.owner.gameObject.destroyed)
                {
                    routine.handle.done = true;
                }
                else if (!routine.handle.done && Ready(routine))
                {
                    Step(routine);
                }
            }
            routines.RemoveAll(r => r.handle.done);
            Physics();
            Each("LateUpdate");
            Drawn.Clear();
            GUI.Reset();
            Each("OnGUI");
            ClearInput();
            if (pendingLevel >= 0)
            {
                LoadLevel(pendingLevel);
            }
            if (quitting && !HasQuit)
            {
                HasQuit = true;
                Console.WriteLine("quit");
            }
        }

        // One line for the host's screen dump.
        public static string Describe(GameObject o)
        {
            var p = o.transform.position;
            var s = o.transform.localScale;
            var line = $"{o.name} [{o.tag}] at {p.x:0.##},{p.y:0.##},{p.z:0.##} scale {s.x:0.##},{s.y:0.##},{s.z:0.##}";
            if (o.GetComponent<Renderer>() is Renderer renderer)
            {
                line += renderer.enabled ? " shown" : " hidden";
            }
            if (o.GetComponent<Animator>() is Animator animator)
            {
                line += " animator: " + string.Join(",", animator.bools.Where(b => b.Value).Select(b => b.Key));
            }
            if (o.GetComponent<AudioSource>() is AudioSource audio)
            {
                line += " music: " + (audio.isPlaying ? "playing" : "stopped") + (audio.mute ? ", muted" : "");
            }
            return line;
        }

        internal static void Keep(GameObject o)
        {
            o.kept = true;
        }

        internal static GameObject Clone(GameObject original, Vector3 position)
        {
            var copy = new GameObject(original.name + "(Clone)") { tag = original.tag };
            copy.transform.position = position;
            copy.transform.localScale = original.transform.localScale;
            foreach (var component in original.components.Where(c => !(c is Transform)))
            {
                copy.components.Add(component.CopyFor(copy));
            }
            Awake(new[] { copy });
            return copy;
        }

        /// <summary>
        /// No OnDestroy message is sent, unlike Unity, and the object leaves the list at once.
        /// </summary>
        internal static void Destroy(GameObject o)
        {
            o.destroyed = true;
            objects.Remove(o);
        }

        internal static MethodInfo Method(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var method))
            {
                methods[(type, name)] = method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            }
            return method;
        }

        // Runs at once up to the first yield.
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            var routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Step(routine);
            return routine.handle;
        }

        static void Step(Routine routine)
        {
            try
            {
                if (!routine.body.MoveNext())
                {
                    routine.handle.done = true;
                    return;
                }
            }
            catch (Exception e)
            {
                Report(routine.owner, e);
                routine.handle.done = true;
                return;
            }
            routine.wait = routine.body.Current;
            routine.frame = frame;
            if (routine.wait is WaitForSeconds wait)
            {
                routine.until = time + wait.seconds;
            }
        }

        static bool Ready(Routine routine)
        {
            if (routine.frame >= frame)
            {
                return false;
            }
            if (routine.wait is WaitForSeconds)
            {
                return time >= routine.until - 1e-6;
            }
            if (routine.wait is WWW www)
            {
                return time >= www.done - 1e-6;
            }
            return !(routine.wait is Coroutine other) || other.done;
        }

        static void Awake(IEnumerable<GameObject> list)
        {
            foreach (var script in list.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList())
            {
                if (!script.awoken)
                {
                    script.awoken = true;
                    Send(script, "Awake");
                }
            }
        }

        static List<MonoBehaviour> Scripts()
        {
            return objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
        }

        static void Each(string message)
        {
            foreach (var script in Scripts())
            {
                if (script.started && script.enabled && !script.gameObject.destroyed)
                {
                    Send(script, message);
                }
            }
        }

        // A message found by name, public or private. What it throws is printed and the frame goes on.
        static object Send(MonoBehaviour script, string message, params object[] args)
        {
            var method = Method(script.GetType(), message);
            try
            {
                return method?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Report(script, e.InnerException);
                return null;
            }
        }

        static void Report(MonoBehaviour script, Exception e)
        {
            Console.WriteLine($"{e.GetType().Name} in {script.GetType().Name}: {e.Message}");
        }

        // Every Rigidbody2D falls, moves by its velocity and is pushed out of each solid box along the
        // axis of least overlap, that velocity component set to 0; its scripts hear of the contacts.
        static void Physics()
        {
            // Only objects with a box and no body are solid, so two bodies never push each other,
            // unlike Unity's 2D physics.
            var solids = objects.Where(o => o.GetComponent<BoxCollider2D>() != null && o.GetComponent<Rigidbody2D>() == null).ToList();
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null).ToList())
            {
                var velocity = body.velocity;
                // Gravity is a fixed 9.81 downward on every body; in Unity it follows
                // Physics2D.gravity and each body's gravityScale.
                velocity.y -= Gravity * Time.deltaTime;
                var p = body.transform.position;
                p.x += velocity.x * Time.deltaTime;
                p.y += velocity.y * Time.deltaTime;
                // The box is the transform's position and scale alone; Unity also applies the
                // collider's own size and offset.
                var size = body.transform.localScale;
                var touching = new HashSet<GameObject>();
                foreach (var solid in body.GetComponent<BoxCollider2D>() == null ? new List<GameObject>() : solids)
                {
                    var centre = solid.transform.position;
                    var scale = solid.transform.localScale;
                    float dx = p.x - centre.x, dy = p.y - centre.y;
                    float overlapX = (Math.Abs(scale.x) + Math.Abs(size.x)) / 2 - Math.Abs(dx);
                    float overlapY = (Math.Abs(scale.y) + Math.Abs(size.y)) / 2 - Math.Abs(dy);
                    if (overlapX <= -ContactOffset || overlapY <= -ContactOffset)
                    {
                        continue;
                    }
                    if (overlapX > 0 && overlapY > 0 && overlapX < overlapY)
                    {
                        p.x += (dx < 0 ? -1 : 1) * (overlapX + Skin);
                        velocity.x = 0;
                    }
                    else if (overlapX > 0 && overlapY > 0)
                    {
                        p.y += (dy < 0 ? -1 : 1) * (overlapY + Skin);
                        velocity.y = 0;
                    }
                    touching.Add(solid);
                }
                body.transform.position = p;
                body.velocity = velocity;
                // Only the body's own scripts hear of contacts; in Unity the solid's scripts get
                // them too.
                var scripts = body.gameObject.components.OfType<MonoBehaviour>().ToList();
                foreach (var other in body.contacts.Where(c => !touching.Contains(c)).ToList())
                {
                    scripts.ForEach(s => Send(s, "OnCollisionExit2D", new Collision2D(other)));
                }
                foreach (var other in touching)
                {
                    scripts.ForEach(s => Send(s, body.contacts.Contains(other) ? "OnCollisionStay2D" : "OnCollisionEnter2D", new Collision2D(other)));
                }
                body.contacts = touching;
            }
        }

        static void ClearInput()
        {
            Input.touch = null;
            Input.key = null;
            Input.wheel = 0;
            Input.mouseDown = false;
            click = null;
        }
    }
}
