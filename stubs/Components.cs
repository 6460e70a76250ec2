// Stand-in for the Unity engine (not Unity's code): animator, particles, renderers (nothing is
// drawn), sprites and audio clips and sources that play for the clip's length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        readonly Dictionary<string, float> floats = new();
        public string stateName { get; private set; }
        public void Play(string stateName) => this.stateName = stateName;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.GetValueOrDefault(name);
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Color color = Color.white;
        public bool flipX;
        public Vector2 size = new Vector2(1, 1);
        public Bounds bounds => new Bounds(transform.position, size);
    }

    public class LineRenderer : Renderer
    {
        readonly Vector3[] positions = new Vector3[2];
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
        public Vector3 GetPosition(int index) => positions[index];

        /// <summary>Drawing only; nothing is drawn here.</summary>
        public void SetWidth(float start, float end) { }
    }

    public class Sprite : Object { }

    public class AudioClip : Object
    {
        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream) =>
            new AudioClip { name = name, length = (float)lengthSamples / frequency };
    }

    /// <summary>Plays its clip for the clip's length in unscaled time; no sound is made.</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        float startedAt = float.NegativeInfinity;

        public bool isPlaying => clip != null && Engine.realtime - startedAt < clip.length;

        public void Play() => startedAt = Engine.realtime;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        readonly Dictionary<string, float> exposed = new();

        /// <summary>For the host: a mixer asset with these exposed parameters at 0 dB.</summary>
        public AudioMixer(params string[] exposedParameters)
        {
            foreach (var parameter in exposedParameters) exposed[parameter] = 0;
        }

        public bool GetFloat(string name, out float value) => exposed.TryGetValue(name, out value);

        public bool SetFloat(string name, float value)
        {
            if (!exposed.ContainsKey(name)) return false;
            exposed[name] = value;
            return true;
        }
    }
}
