// Stand-in for the Unity engine: animation and sound, kept to their state. Nothing is drawn or
// played; clips are blank placeholders with a name and a length.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; }
    }

    public class AudioClip : Object
    {
        public AudioClip(string name, float length) { this.name = name; this.length = length; }

        public float length { get; }
    }

    public struct AnimatorClipInfo
    {
        public AnimationClip clip;
    }

    public class Animator : Behaviour
    {
        /// <summary>The clips by state name, filled by the scene.</summary>
        public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

        /// <summary>The current state.</summary>
        public string state { get; private set; }

        /// <summary>Ignored while the Animator is disabled.</summary>
        public void Play(string stateName)
        {
            if (enabled)
                state = stateName;
        }

        public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex) => new[] { new AnimatorClipInfo { clip = clips[state] } };
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool paused;

        public bool isPlaying { get; private set; }

        public void Play() { isPlaying = true; paused = false; }

        public void Pause() { paused |= isPlaying; isPlaying = false; }

        public void UnPause() { isPlaying |= paused; paused = false; }
    }
}
