// Stand-in for the Unity engine (rendering, particle, animation, audio and 2D physics parts); not the real engine.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
    }

    public class Sprite : Object { }

    public class Mesh : Object
    {
        public Vector3[] vertices;
        public int[] triangles;
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        public Material material;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public Sprite sprite;
    }

    public class MeshRenderer : Renderer { }

    public class MeshFilter : Component
    {
        public Mesh mesh;
    }

    public class ParticleSystem : Component
    {
        public float duration = 1f;
        public Color startColor = Color.white;
        private bool stopped = true;
        internal float left;
        internal int frame;

        public bool isStopped => stopped;

        public void Play()
        {
            stopped = false;
            left = duration;
            frame = Time.frameCount;
        }

        public void Stop() => stopped = true;
    }

    public class Animator : Behaviour
    {
        private class ClipEvent
        {
            public string trigger;
            public float time;
            public string method;
        }

        internal class Pending
        {
            public float time;
            public float waited;
            public int frame;
            public string method;
        }

        private List<ClipEvent> events = new List<ClipEvent>();
        internal List<Pending> pending = new List<Pending>();

        public void SetTrigger(string name)
        {
            if (gameObject.activeInHierarchy) Queue(name);
        }
        /// <summary>
        /// Unity stores the bool parameter on the animator, but this stub drops both arguments.
        /// </summary>
        public void SetBool(string name, bool value) { } // no placeholder clip reacts to a bool

        // Stand-in only: attaches a clip's animation event (trigger null = the clip that plays on activation).
        public void AddEvent(string trigger, float time, string method)
        {
            events.Add(new ClipEvent { trigger = trigger, time = time, method = method });
        }

        internal void Queue(string trigger)
        {
            foreach (ClipEvent e in events)
            {
                if (e.trigger == trigger) pending.Add(new Pending { time = e.time, frame = Time.frameCount, method = e.method });
            }
        }

        internal override void Fresh()
        {
            events = new List<ClipEvent>(events);
            pending = new List<Pending>();
        }

        internal override void Halt() => pending.Clear();
    }

    public class AudioClip : Object
    {
        /// <summary>
        /// Only the name is kept. Unity builds a clip with the given sample count, channels and
        /// frequency, while this stub ignores all four values.
        /// </summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) => new AudioClip { name = name };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;

        private static string NameOf(AudioClip c) => c != null ? c.name : "none";

        public void Play() => Console.WriteLine("sound: play " + NameOf(clip));
        /// <summary>
        /// volumeScale is ignored and no sound plays. The call only prints the clip's name, where
        /// Unity plays the clip over the source.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale = 1f) => Console.WriteLine("sound: " + NameOf(clip));
        public void Stop() => Console.WriteLine("sound: stop " + NameOf(clip));
    }

    public class Collider2D : Behaviour { }

    public class BoxCollider2D : Collider2D
    {
        public Vector2 size = Vector2.one;
        public Vector2 offset;
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public bool isKinematic;
        public float mass = 1f;
    }
}
