// Plain stand-in for Unity's camera, renderer, audio and animation parts and their assets (nothing is drawn or heard).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset { get; set; }
    }

    public class Camera : Behaviour
    {
        public float fieldOfView { get; set; } = 60f;

        // perspective projection: pixels from the bottom-left, z = depth along the camera's forward
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 p = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = Screen.height / 2f / MathF.Tan(fieldOfView * MathF.PI / 360f);
            return new Vector3(Screen.width / 2f + p.x * f / p.z, Screen.height / 2f + p.y * f / p.z, p.z);
        }
    }

    public class Renderer : Component
    {
        Material instance;

        public bool enabled { get; set; } = true;
        /// <summary>
        /// The first read makes a new blank Material, while Unity's first read copies the
        /// renderer's shared material into an instance.
        /// </summary>
        public Material material { get { return instance ??= new Material(); } set { instance = value; } }
    }

    public class AudioClip : Object
    {
        public float length { get; set; } = 1f;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public string lastPlayed;

        public float pitch { get; set; } = 1f;

        public void Play() { PlayOneShot(clip); }

        public void PlayOneShot(AudioClip clip)
        {
            if (clip != null)
                lastPlayed = clip.name;
        }
    }

    public class AnimationClip : Object
    {
        internal readonly List<AnimationEvent> events = new List<AnimationEvent>();

        public void AddEvent(AnimationEvent evt) { events.Add(evt); }
    }

    public class AnimationEvent
    {
        public float time { get; set; }
        public string functionName { get; set; }
        public SendMessageOptions messageOptions { get; set; }
    }

    public class AnimationState
    {
        internal readonly List<Transform> mixingTransforms = new List<Transform>();

        internal AnimationState(AnimationClip clip) { this.clip = clip; }

        public float speed { get; set; } = 1f;
        public int layer { get; set; }
        public AnimationClip clip { get; }

        public void AddMixingTransform(Transform mix) { mixingTransforms.Add(mix); }
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        internal string playing;

        // a name with no clip (missing art) gets a blank placeholder state that is kept
        public AnimationState this[string name]
        {
            get
            {
                // Unity returns null for a name with no state instead of making one.
                if (!states.TryGetValue(name, out AnimationState state))
                    states[name] = state = new AnimationState(new AnimationClip { name = name });
                return state;
            }
        }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState(clip); }

        /// <summary>
        /// Both overloads only record the name and return true, while Unity returns false when the
        /// animation cannot be played, such as when it has no clip.
        /// </summary>
        public bool Play(string animation) { playing = animation; return true; }
        public bool Play(string animation, PlayMode mode) { return Play(animation); }
        public void CrossFade(string animation, float fadeLength) { playing = animation; }

        public void Stop(string name)
        {
            if (playing == name)
                playing = null;
        }

        internal override Component Clone()
        {
            var copy = (Animation)base.Clone();
            copy.states = new Dictionary<string, AnimationState>();
            foreach (KeyValuePair<string, AnimationState> s in states)
                copy.states[s.Key] = new AnimationState(s.Value.clip);
            return copy;
        }
    }
}
