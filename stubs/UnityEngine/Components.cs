// Stand-in for the engine's built-in components that draw, animate or play sound. Nothing is drawn
// or heard: renderers, materials, line renderers, particle systems and animators keep the state the
// scripts set (an animator records the state it was told to play), audio sources keep clip, time and
// playing state and run their clip's length, and the camera maps screen points to the world.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>Blank art: only a size in world units, which the host gives.</summary>
    public class Sprite : Object
    {
        public Vector2 size;

        public Sprite(string name = "", float width = 1f, float height = 1f)
        {
            this.name = name;
            size = new Vector2(width, height);
        }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
        private Material own;

        /// <summary>This renderer's own material, made on first use.</summary>
        public Material material { get { return own ?? (own = new Material()); } set { own = value; } }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
        public bool flipX;

        public Bounds bounds
        {
            get
            {
                Vector3 s = transform.lossyScale;
                Vector2 size = sprite != null ? sprite.size : Vector2.zero;
                return new Bounds(transform.position, new Vector3(size.x * System.Math.Abs(s.x), size.y * System.Math.Abs(s.y), 0));
            }
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] points = new Vector3[0];

        public int positionCount
        {
            get { return points.Length; }
            set { System.Array.Resize(ref points, value); }
        }

        public void SetPosition(int index, Vector3 position) { points[index] = position; }
        public Vector3 GetPosition(int index) { return points[index]; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    /// <summary>Records the state it was told to play and the parameters it was given.</summary>
    public class Animator : Behaviour
    {
        public string stateName { get; private set; } = "";
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void Play(string stateName) { this.stateName = stateName; }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0f; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetTrigger(string name) { bools[name] = true; }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public int pixelWidth = 1600;
        public int pixelHeight = 1000;

        public float aspect { get { return (float)pixelWidth / pixelHeight; } }

        /// <summary>The first active camera tagged MainCamera.</summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject go in Host.Objects())
                    if (go.activeInHierarchy && go.CompareTag("MainCamera") && go.GetComponent<Camera>() is Camera cam && cam.enabled) return cam;
                return null;
            }
        }

        /// <summary>Orthographic: the screen's centre is the camera's position.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float unitsPerPixel = 2f * orthographicSize / pixelHeight;
            Vector3 c = transform.position;
            return new Vector3(c.x + (position.x - pixelWidth / 2f) * unitsPerPixel, c.y + (position.y - pixelHeight / 2f) * unitsPerPixel, c.z + position.z);
        }
    }

    /// <summary>A blank clip of a given length.</summary>
    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public bool playOnAwake = true;
        public float time;
        private bool playing;
        private bool paused;
        /// <summary>Stand-in record of the clips PlayOneShot played, in order.</summary>
        [System.NonSerialized] public List<AudioClip> oneShots = new List<AudioClip>();

        public bool isPlaying { get { return playing && !paused; } }

        /// <summary>A playing clip starts again from its beginning; a paused one resumes.</summary>
        public void Play()
        {
            if (isPlaying) time = 0f;
            playing = clip != null;
            paused = false;
        }

        public void Stop()
        {
            playing = false;
            paused = false;
            time = 0f;
        }

        public void Pause() { paused = true; }
        public void UnPause() { paused = false; }

        public void PlayOneShot(AudioClip clip) { oneShots.Add(clip); }

        internal override void EngineAwake()
        {
            if (playOnAwake && enabled) Play();
        }

        /// <summary>Runs the clip in real time; one that doesn't loop stops at its end.</summary>
        internal override void EngineLateUpdate(float unscaledDeltaTime)
        {
            if (!isPlaying) return;
            time += unscaledDeltaTime;
            if (time < clip.length) return;
            if (loop) time -= clip.length;
            else Stop();
        }
    }

    /// <summary>The 3D body: the candy game only carries it about.</summary>
    public class Rigidbody : Component { }
}
