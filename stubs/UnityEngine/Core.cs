// Stand-in for the Unity engine (UnityEngine): time, level loading, preferences, maths, the screen,
// input and the phone's connection, as far as the scripts use them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public static class Time
    {
        public static float time => (float)Engine.time;
        /// <summary>
        /// Engine.Frame sets this to timeScale/60 each frame, a fixed step, where Unity measures
        /// the real frame time.
        /// </summary>
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
        public static float timeSinceLevelLoad => (float)Engine.sinceLoad;
    }

    public static class Application
    {
        // The level is loaded at the end of the frame.
        public static void LoadLevel(int index)
        {
            Engine.pendingLevel = index;
        }

        public static void Quit()
        {
            Engine.quitting = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // In memory, and in the file that the host names (Engine.PrefsFile) if it names one: read from it
    // before the first use and written back at each change, a line a key ("key<tab>int|float<tab>value").
    // Locked, since the Parse continuations call it from the thread pool.
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();
        static bool read;

        static Dictionary<string, object> Values
        {
            get
            {
                if (!read && File.Exists(Engine.PrefsFile ?? ""))
                {
                    foreach (var fields in File.ReadAllLines(Engine.PrefsFile).Select(line => line.Split('\t')))
                    {
                        values[fields[0]] = fields[1] == "int" ? int.Parse(fields[2], CultureInfo.InvariantCulture) : (object)float.Parse(fields[2], CultureInfo.InvariantCulture);
                    }
                }
                read = true;
                return values;
            }
        }

        static void Write()
        {
            if (Engine.PrefsFile != null)
            {
                File.WriteAllLines(Engine.PrefsFile, values.Select(v => v.Key + "\t" + (v.Value is int ? "int" : "float") + "\t" + ((IFormattable)v.Value).ToString(null, CultureInfo.InvariantCulture)));
            }
        }

        public static bool HasKey(string key)
        {
            lock (values) return Values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            lock (values) return Values.TryGetValue(key, out var value) && value is int number ? number : 0;
        }

        public static void SetInt(string key, int value)
        {
            Set(key, value);
        }

        public static float GetFloat(string key)
        {
            lock (values) return Values.TryGetValue(key, out var value) && value is float number ? number : 0;
        }

        public static void SetFloat(string key, float value)
        {
            Set(key, value);
        }

        /// <summary>
        /// Each Set or DeleteKey rewrites the whole file, where Unity writes preferences on quit or
        /// on PlayerPrefs.Save.
        /// </summary>
        static void Set(string key, object value)
        {
            lock (values)
            {
                Values[key] = value;
                Write();
            }
        }

        public static void DeleteKey(string key)
        {
            lock (values)
            {
                Values.Remove(key);
                Write();
            }
        }

        // Memory only: a named file keeps what it holds.
        internal static void Clear()
        {
            lock (values) values.Clear();
        }
    }

    public static class Random
    {
        static readonly System.Random random = new System.Random();

        // The maximum is excluded.
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Mathf
    {
        public static float Clamp(float value, float min, float max)
        {
            return value < min ? min : value > max ? max : value;
        }

        public static float Abs(float f)
        {
            return Math.Abs(f);
        }
    }

    public struct Vector2
    {
        public float x, y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 zero => new Vector2(0, 0);

        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
        public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public static Quaternion identity => new Quaternion();
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }
    }

    public struct Rect
    {
        public float x, y, width, height;

        public Rect(float x, float y, float width, float height)
        {
            this.x = x;
            this.y = y;
            this.width = width;
            this.height = height;
        }

        internal bool Contains(Vector2 point)
        {
            return point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
        }
    }

    public enum ScreenOrientation
    {
        Landscape,
        LandscapeRight
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed at 1280 by 720; in Unity these give the real screen's size.
        /// </summary>
        public static int width => 1280;
        public static int height => 720;
        /// <summary>
        /// Setting it only stores the value, and nothing rotates.
        /// </summary>
        public static ScreenOrientation orientation { get; set; }
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended
    }

    public enum KeyCode
    {
        Escape
    }

    public struct Touch
    {
        public TouchPhase phase { get; internal set; }
        public Vector2 position { get; internal set; }
        public Vector2 deltaPosition { get; internal set; }
    }

    // What the host gives for one frame. Touch positions have their origin at the bottom left.
    public static class Input
    {
        internal static Touch? touch;
        internal static KeyCode? key;
        internal static float wheel;
        internal static bool mouseDown;
        internal static Vector2 mouse;

        /// <summary>
        /// There is at most one touch per frame, where Unity reports every finger on the screen.
        /// </summary>
        public static int touchCount => touch.HasValue ? 1 : 0;
        public static Touch[] touches => touch.HasValue ? new[] { touch.Value } : new Touch[0];
        public static Vector3 mousePosition => mouse;

        public static Touch GetTouch(int index)
        {
            return touches[index];
        }

        public static bool GetKeyDown(KeyCode keyCode)
        {
            return key == keyCode;
        }

        /// <summary>
        /// Any name but the scroll wheel gives 0 here, where Unity reads the axes from its input
        /// settings and throws for one not set up.
        /// </summary>
        public static float GetAxis(string axisName)
        {
            return axisName == "Mouse ScrollWheel" ? wheel : 0;
        }

        /// <summary>
        /// This is true only in the frame of a host click, since Engine clears it each frame. In
        /// Unity it stays true while the button is held.
        /// </summary>
        public static bool GetMouseButton(int button)
        {
            return button == 0 && mouseDown;
        }
    }

    // Stands in for the phone's connection, not a web client: nothing is fetched. It is done on the
    // next frame, with an error while the host's connection is off, or ten seconds later while it is slow.
    public class WWW
    {
        internal readonly double done;

        public WWW(string url)
        {
            error = Engine.Network == Connection.Off ? "no connection" : null;
            done = Engine.time + (Engine.Network == Connection.Slow ? 10 : 0);
            texture = new Texture { name = url };
        }

        public string error { get; }
        public Texture texture { get; }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public class Coroutine
    {
        internal bool done;
    }
}
