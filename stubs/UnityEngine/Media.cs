// Stand-in for the Unity engine: audio, the animator's parameters, sprites, materials and particles.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        public float length { get; private set; }

        /// <summary>For the host: a clip of lengthSamples at frequency, whose length is what the game reads.</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays no sound; it keeps time so that a clip that does not loop stops after its length.</summary>
    public sealed class AudioSource : Behaviour
    {
        internal static readonly List<AudioSource> playing = new List<AudioSource>();
        public AudioClip clip;
        public float volume = 1;
        public bool loop;
        float time;

        public bool isPlaying => playing.Contains(this);

        public void Play()
        {
            if (!live)
            {
                Debug.LogWarning("Can not play a disabled audio source");
                return;
            }
            time = 0;
            if (clip != null && !playing.Contains(this)) playing.Add(this);
        }

        public void Stop() => playing.Remove(this);

        internal override void LiveChanged(bool on)
        {
            if (!on) Stop();
        }

        internal static void Advance(float dt)
        {
            foreach (var s in playing.ToArray())
            {
                s.time += dt;
                if (s.clip == null || !s.loop && s.time >= s.clip.length) playing.Remove(s);
            }
        }
    }

    public sealed class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        /// <summary>
        /// Reading a parameter with a type other than the one it was set with, such as GetBool
        /// after SetFloat, throws an InvalidCastException from this cast.
        /// </summary>
        T Get<T>(string name) => parameters.TryGetValue(name, out var v) ? (T)v : default;
        /// <summary>
        /// Any name is accepted, with no controller behind it, and reads back what was last set, or
        /// the type's default if nothing was; Unity logs a warning for a parameter its controller
        /// does not define.
        /// </summary>
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public bool GetBool(string name) => Get<bool>(name);
        public float GetFloat(string name) => Get<float>(name);
        public int GetInteger(string name) => Get<int>(name);
    }

    public sealed class Sprite : Object
    {
        internal Vector2 size;
    }

    public sealed class Shader : Object
    {
        static readonly Dictionary<string, Shader> shaders = new Dictionary<string, Shader>();
        /// <summary>
        /// Every name gives a shader, made on the first request and the same object after that,
        /// whereas Unity's Shader.Find returns null for a shader it cannot find.
        /// </summary>
        public static Shader Find(string name)
        {
            if (!shaders.TryGetValue(name, out var s)) shaders[name] = s = new Shader { name = name };
            return s;
        }
    }

    public sealed class Material : Object
    {
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader.name; }
    }

    public class Renderer : Component
    {
        public Material material;
    }

    public sealed class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
        public bool flipX;
    }

    public sealed class LineRenderer : Renderer
    {
        public float startWidth, endWidth;
        public Color startColor, endColor;
    }

    public enum ParticleSystemSimulationSpace { Local, World, Custom }

    /// <summary>
    /// Particles live 5 s. While playing it emits rateOverTime per second, and each fixed step it sends
    /// OnParticleCollision to its own object's scripts for the first solid box along transform.up, as
    /// the stream would hit it.
    /// </summary>
    public sealed class ParticleSystem : Component
    {
        public struct Particle
        {
            public Vector3 position;
            public float remainingLifetime;
        }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public int maxParticles { get => system.maxParticles; set => system.maxParticles = value; }
            /// <summary>
            /// The simulation space and custom space are only stored and read back; particles here
            /// never move after they are emitted, so neither setting has any effect.
            /// </summary>
            public ParticleSystemSimulationSpace simulationSpace { get => system.space; set => system.space = value; }
            public Transform customSimulationSpace { get => system.customSpace; set => system.customSpace = value; }
        }

        public struct EmissionModule
        {
            readonly ParticleSystem system;
            internal EmissionModule(ParticleSystem system) { this.system = system; }
            public float rateOverTime { get => system.rate; set => system.rate = value; }
        }

        public bool playOnAwake = true;
        int maxParticles = 1000;
        float rate = 10, pending;
        ParticleSystemSimulationSpace space;
        Transform customSpace;
        readonly List<Particle> particles = new List<Particle>();

        public MainModule main => new MainModule(this);
        public EmissionModule emission => new EmissionModule(this);
        public bool isPlaying { get; private set; }
        public bool isStopped => !isPlaying;

        public void Play() => isPlaying = gameObject.activeInHierarchy;
        /// <summary>
        /// withChildren is ignored, so child particle systems are not started, while Unity's
        /// Play(true) plays them too.
        /// </summary>
        public void Play(bool withChildren) => Play();
        public void Stop() => isPlaying = false;

        public void Emit(int count)
        {
            for (int i = 0; i < count && particles.Count < maxParticles; i++)
                particles.Add(new Particle { position = transform.position, remainingLifetime = 5 });
        }

        public int GetParticles(Particle[] particles)
        {
            int n = Math.Min(particles.Length, this.particles.Count);
            this.particles.CopyTo(0, particles, 0, n);
            return n;
        }

        public void SetParticles(Particle[] particles, int size)
        {
            this.particles.Clear();
            for (int i = 0; i < size; i++) this.particles.Add(particles[i]);
        }

        internal override void LiveChanged(bool on)
        {
            isPlaying = on && playOnAwake;
            if (!on) particles.Clear();
        }

        internal void Simulate(float dt)
        {
            for (int i = particles.Count - 1; i >= 0; i--)
            {
                var p = particles[i];
                p.remainingLifetime -= dt;
                if (p.remainingLifetime <= 0) particles.RemoveAt(i);
                else particles[i] = p;
            }
            if (!isPlaying || rate <= 0) return;
            pending += rate * dt;
            int n = (int)pending;
            pending -= n;
            Emit(n);
            var hit = Physics2D.Cast(transform.position, transform.up, 500, c => c.gameObject != gameObject && !c.isTrigger);
            if (!hit.collider) return;
            foreach (var c in gameObject.components.ToArray())
                if (c is MonoBehaviour m) m.Message("OnParticleCollision", hit.collider.gameObject);
        }
    }
}
