// Stand-in for the Unity engine (UnityEngine): art, sound, cameras, particles and animators. Nothing is
// drawn or heard: sprites and clips are named blank placeholders, audio sources record and print what
// plays, and an animator runs the clips the host declares (their animation events and transform changes).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>A blank placeholder with a name and a size in world units.</summary>
    public class Sprite : Object
    {
        public Vector2 size = new Vector2(1, 1);
        public static Sprite Create(string name) { return new Sprite { name = name }; }
    }

    /// <summary>A blank placeholder with a name.</summary>
    public class AudioClip : Object
    {
        public static AudioClip Create(string name) { return new AudioClip { name = name }; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
        public virtual Bounds bounds { get { return new Bounds(transform.position, Vector3.zero); } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;
        public override Bounds bounds
        {
            get
            {
                Vector2 size = sprite != null ? sprite.size : Vector2.zero;
                Vector3 scale = transform.lossyScale;
                return new Bounds(transform.position, new Vector3(Math.Abs(size.x * scale.x), Math.Abs(size.y * scale.y), 0));
            }
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        float HalfWidth { get { return orthographicSize * Screen.width / Screen.height; } }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2f * HalfWidth,
                               c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize,
                               c.z + position.z);
        }
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(((position.x - c.x) / (2f * HalfWidth) + 0.5f) * Screen.width,
                               ((position.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height,
                               position.z - c.z);
        }
    }

    /// <summary>Holds particles; nothing emits them but the host.</summary>
    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 position { get; set; } }
        public readonly List<Particle> particles = new List<Particle>();
        public Color startColor { get; set; } = Color.white;
        public int particleCount { get { return particles.Count; } }
        public int GetParticles(Particle[] into)
        {
            int n = Math.Min(into.Length, particles.Count);
            for (int i = 0; i < n; i++) into[i] = particles[i];
            return n;
        }
        public void SetParticles(Particle[] from, int size)
        {
            particles.Clear();
            for (int i = 0; i < size && i < from.Length; i++) particles.Add(from[i]);
        }
    }

    /// <summary>Records what plays and prints it when it starts.</summary>
    public class AudioSource : Behaviour
    {
        public struct Played { public string clip; public float volume; public bool loop; }
        internal static readonly List<Played> played = new List<Played>();
        /// <summary>Every start of a sound since the engine's reset, in order.</summary>
        public static IReadOnlyList<Played> History { get { return played; } }

        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        public bool isPlaying { get; private set; }

        static void Record(AudioClip clip, float volume, bool loop)
        {
            played.Add(new Played { clip = clip.name, volume = volume, loop = loop });
            Console.WriteLine("(sound) " + clip.name + " at volume " + volume.ToString("0.##") + (loop ? ", looping" : ""));
        }

        public void Play()
        {
            if (clip == null) return;
            isPlaying = true;
            Record(clip, volume, loop);
        }
        public void Stop() { isPlaying = false; }
        public void PlayOneShot(AudioClip oneShot, float volumeScale)
        {
            if (oneShot != null) Record(oneShot, volume * volumeScale, false);
        }
    }

    /// <summary>Runs the clips the host declares for each trigger: at each clip time, an animation event
    /// (a method called by name on the animator's object) or a change the host describes.</summary>
    public class Animator : Behaviour
    {
        struct Key { public float time; public string message; public Action<Animator> effect; }
        struct Pending { public float due; public Key key; }

        Dictionary<string, List<Key>> clips = new Dictionary<string, List<Key>>();
        [NonSerialized] readonly List<Pending> pending = new List<Pending>();
        /// <summary>The triggers set since the start, for the host (screen, scene clips) and tests.</summary>
        [NonSerialized] public readonly List<string> triggered = new List<string>();

        public Animator() { EngineHost.animators.Add(this); }

        /// <summary>Host API: when the trigger (or "bool=true"/"bool=false") is set, call the method
        /// named message on this object after the given seconds.</summary>
        public Animator Clip(string trigger, float time, string message)
        {
            Add(trigger, new Key { time = time, message = message });
            return this;
        }
        /// <summary>Host API: when the trigger is set, apply the change after the given seconds.</summary>
        public Animator Clip(string trigger, float time, Action<Animator> effect)
        {
            Add(trigger, new Key { time = time, effect = effect });
            return this;
        }
        void Add(string trigger, Key key)
        {
            if (!clips.TryGetValue(trigger, out List<Key> keys)) clips[trigger] = keys = new List<Key>();
            keys.Add(key);
        }

        public void SetTrigger(string name) { Play(name); }
        public void ResetTrigger(string name) { }
        public void SetBool(string name, bool value) { Play(name + "=" + (value ? "true" : "false")); }

        void Play(string clip)
        {
            triggered.Add(clip);
            if (!enabled || owner == null || !owner.activeInHierarchy) return;
            if (!clips.TryGetValue(clip, out List<Key> keys)) return;
            foreach (Key k in keys)
            {
                if (k.time <= 0) Run(k);
                else pending.Add(new Pending { due = Time.time + k.time, key = k });
            }
        }

        void Run(Key k)
        {
            if (k.message != null) EngineHost.SendMessage(gameObject, k.message);
            else try { k.effect(this); } catch (Exception e) { EngineHost.LogException(e); }
        }

        internal void Tick()
        {
            if (destroyed || owner == null || !owner.activeInHierarchy) return;
            foreach (Pending p in pending.ToArray())
                if (Time.time >= p.due - 1e-5f) { pending.Remove(p); Run(p.key); }
        }
    }
}
