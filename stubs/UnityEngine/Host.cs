// Stand-in for the Unity engine: the host's side, which is not Unity's API. It runs frames, resets
// the world, feeds input, keeps the log and names the data folder.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class Host
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(MonoBehaviour script, string method, double at)> invokes = new List<(MonoBehaviour, string, double)>();
        internal static double time;
        internal static int frame;
        static readonly List<string> log = new List<string>();

        /// <summary>Every Debug line since the last Reset.</summary>
        public static IReadOnlyList<string> Log => log;
        /// <summary>Whether Debug lines are also written to the console.</summary>
        public static bool EchoLog = true;
        /// <summary>What Application.persistentDataPath returns.</summary>
        public static string DataPath = Path.Combine(Path.GetTempPath(), "UnityStandIn", "persistent");

        internal static void Write(string line)
        {
            log.Add(line);
            if (EchoLog) Console.WriteLine(line);
        }

        /// <summary>Drops every object and clears time, input, pending invokes and the log.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
            {
                g.destroyed = true;
                foreach (var c in g.components)
                {
                    c.destroyed = true;
                    if (c is MonoBehaviour m) m.StopAllCoroutines();
                }
            }
            objects.Clear();
            invokes.Clear();
            log.Clear();
            time = 0;
            frame = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            Input.Clear();
            Input.mouseHeld = false;
            Physics2D.contacts.Clear();
            AudioSource.playing.Clear();
            Random.source = new System.Random(1);
        }

        public static void MouseDown(Vector2 position) { Input.mousePosition = position; Input.mouseDown = Input.mouseHeld = true; }
        public static void MouseUp(Vector2 position) { Input.mousePosition = position; Input.mouseUp = true; Input.mouseHeld = false; }
        public static void Touch(TouchPhase phase, Vector2 position) => Input.touches.Add(new Touch { phase = phase, position = position });
        public static void KeyDown(KeyCode key) => Input.keysDown.Add(key);
        public static void KeyUp(KeyCode key) => Input.keysUp.Add(key);

        internal static List<T> All<T>()
        {
            var list = new List<T>();
            foreach (var g in objects.ToArray())
                foreach (var c in g.components) if (c is T t) list.Add(t);
            return list;
        }

        /// <summary>Runs frames of 0.02 s of game time each, scaled by Time.timeScale.</summary>
        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Frame();
        }

        static void Frame()
        {
            frame++;
            // Here every frame lasts 0.02 s scaled by timeScale, and FixedUpdate runs exactly once
            // per frame whenever timeScale is above zero; Unity's frame time varies, and Unity may
            // run FixedUpdate zero or several times in one frame.
            double dt = 0.02 * Time.timeScale;
            Time.deltaTime = (float)dt;
            time += dt;
            foreach (var m in All<MonoBehaviour>())
                if (m.live && !m.started) { m.started = true; m.Message("Start"); }
            if (Time.timeScale > 0)
            {
                foreach (var m in All<MonoBehaviour>()) if (m.live && m.started) m.Message("FixedUpdate");
                Physics2D.Simulate((float)dt);
            }
            foreach (var m in All<MonoBehaviour>()) if (m.live && m.started) m.Message("Update");
            foreach (var m in All<MonoBehaviour>())
                foreach (var c in m.routines.ToArray())
                    if (!c.stopped && c.frame != frame && time + 1e-6 >= c.resumeAt) m.Advance(c);
            foreach (var call in invokes.ToArray())
                if (time + 1e-6 >= call.at)
                {
                    invokes.Remove(call);
                    if (call.script) call.script.Message(call.method);
                }
            foreach (var m in All<MonoBehaviour>()) if (m.live && m.started) m.Message("OnGUI");
            AudioSource.Advance(0.02f);
            Input.Clear();
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
        public static float timeScale { get; set; } = 1;
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
        /// <summary>
        /// Warnings and errors go into the same log with a text prefix, whereas Unity keeps the
        /// message unchanged and marks its level separately.
        /// </summary>
        public static void LogWarning(object message) => Host.Write("Warning: " + message);
        public static void LogError(object message) => Host.Write("Error: " + message);
    }
}
