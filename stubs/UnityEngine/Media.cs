// Stand-in for the Unity engine: materials, renderers, animation, sound and the microphone. Nothing
// is drawn or heard; each sound played and each animation clip started is written out as a line.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    /// <summary>Each renderer has its own material instance.</summary>
    public class Renderer : Component
    {
        Material[] own = { new Material() };

        public Material material => own[0];
        public Material[] materials => own;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
    }

    public class LineRenderer : Renderer
    {
        public bool useWorldSpace = true;

        Vector3[] positions = new Vector3[0];

        public void SetVertexCount(int count) => Array.Resize(ref positions, count);
        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class AnimationState
    {
        public float speed = 1;
    }

    public class Animation : Behaviour
    {
        [NonSerialized]
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name]
        {
            get
            {
                if (!states.ContainsKey(name))
                    states[name] = new AnimationState();
                return states[name];
            }
        }

        public bool Play(string animation)
        {
            Debug.Log("animation: " + gameObject.name + " plays " + animation);
            return true;
        }

        public void CrossFade(string animation) => Play(animation);
        public void CrossFade(string animation, float fadeLength) => Play(animation);

        /// <summary>Nothing plays in the stand-in past the line written at the start, so there is nothing to stop.</summary>
        public void Stop()
        {
        }
    }

    public class Animator : Behaviour
    {
        public void CrossFade(string stateName, float transitionDuration) => Debug.Log("animation: " + gameObject.name + " plays " + stateName);
    }

    public class AudioClip : Object
    {
        public float length { get; internal set; }
        public int frequency { get; internal set; }
    }

    public enum AudioRolloffMode
    {
        Logarithmic,
        Linear,
        Custom
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public AudioRolloffMode rolloffMode;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            isPlaying = true;
            Debug.Log("sound: " + (clip == null ? "(no clip)" : clip.name));
        }
    }

    /// <summary>One stand-in device. Start gives a silent clip of the asked length and frequency.</summary>
    public static class Microphone
    {
        static bool recording;

        public static string[] devices => new[] { "stand-in microphone" };

        public static AudioClip Start(string deviceName, bool loop, int lengthSec, int frequency)
        {
            recording = true;
            Debug.Log("microphone: recording " + lengthSec + " s at " + frequency + " Hz");
            return new AudioClip { name = "Microphone", length = lengthSec, frequency = frequency };
        }

        public static void End(string deviceName)
        {
            recording = false;
            Debug.Log("microphone: stopped");
        }

        public static bool IsRecording(string deviceName) => recording;
    }
}
