// Stand-in for the Unity engine: MonoBehaviour messages, coroutines and Invoke.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class SerializeField : Attribute { }

    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal string name;
        internal bool stopped;
        internal int frame;
        internal double resumeAt;
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class MonoBehaviour : Behaviour
    {
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal bool awoken, started;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        internal override void Refresh()
        {
            bool active = gameObject.activeInHierarchy;
            if (!active) StopAllCoroutines();
            if (!awoken && active)
            {
                awoken = true;
                Message("Awake");
            }
            base.Refresh();
        }

        internal override void LiveChanged(bool on) => Message(on ? "OnEnable" : "OnDisable");

        static MethodInfo Find(Type type, string name)
        {
            if (methods.TryGetValue((type, name), out var found)) return found;
            for (var t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                foreach (var m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (m.Name == name && m.GetParameters().Length <= 1) { found = m; break; }
            return methods[(type, name)] = found;
        }

        /// <summary>Calls the named method, private ones too, as Unity sends its messages; an exception is logged, as Unity does.</summary>
        internal bool Message(string name, object argument = null)
        {
            var m = Find(GetType(), name);
            if (m == null) return false;
            try { m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { argument }); }
            catch (TargetInvocationException e) { Debug.LogError("Exception: " + e.InnerException); }
            return true;
        }

        public Coroutine StartCoroutine(IEnumerator routine) => Run(routine, null);
        public Coroutine StartCoroutine(string methodName) => StartCoroutine(methodName, null);
        public Coroutine StartCoroutine(string methodName, object value)
        {
            var m = Find(GetType(), methodName);
            if (m == null)
            {
                Debug.LogError($"Coroutine '{methodName}' couldn't be started!");
                return null;
            }
            return Run((IEnumerator)m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value }), methodName);
        }

        Coroutine Run(IEnumerator routine, string methodName)
        {
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var c = new Coroutine { routine = routine, name = methodName };
            routines.Add(c);
            Advance(c);
            return c;
        }

        /// <summary>Runs the coroutine to its next yield; null waits a frame, WaitForSeconds waits game time.</summary>
        internal void Advance(Coroutine c)
        {
            c.frame = Host.frame;
            bool more;
            try { more = c.routine.MoveNext(); }
            catch (Exception e) { Debug.LogError("Exception: " + e); more = false; }
            if (!more || c.stopped)
            {
                c.stopped = true;
                routines.Remove(c);
                return;
            }
            // Any yielded value other than WaitForSeconds, including a yielded Coroutine, gets
            // resumeAt 0 just as null does, while Unity resumes after a yielded Coroutine
            // finishes.
            c.resumeAt = c.routine.Current is WaitForSeconds w ? Host.time + w.seconds : 0;
        }

        public void StopCoroutine(string methodName)
        {
            foreach (var c in routines) if (c.name == methodName) c.stopped = true;
            routines.RemoveAll(c => c.stopped);
        }

        public void StopAllCoroutines()
        {
            foreach (var c in routines) c.stopped = true;
            routines.Clear();
        }

        public void Invoke(string methodName, float time) => Host.invokes.Add((this, methodName, Host.time + time));
    }
}
