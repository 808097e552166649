// Stand-in for the Unity engine: art and sound assets and the components that play them (Animator,
// Animation, AudioSource, AudioMixer, particles, renderers), state only: nothing is drawn or heard.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- assets: blank ones are made with their public constructors ----

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        public Texture2D() { }
        public Texture2D(int width, int height) { this.width = width; this.height = height; }
    }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class AnimationClip : Object { }

    /// <summary>A data asset that is not attached to a game object.</summary>
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            so.name = "";
            return so;
        }
    }

    // ---- animation ----

    /// <summary>The state an Animator is in: the one last played (no controller runs).</summary>
    public struct AnimatorStateInfo
    {
        public float normalizedTime => 0f;
        public float length => 0f;
    }

    /// <summary>Keeps its parameters and the last state played; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        // Replaced, never changed in place, so a copy of this component never shares later changes.
        Dictionary<string, object> mParameters = new Dictionary<string, object>();
        string mState;

        void Set(string name, object value) => mParameters = new Dictionary<string, object>(mParameters) { [name] = value };

        public float speed { get; set; } = 1f;

        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => mParameters.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>Sets the trigger; it stays set until ResetTrigger (no transition consumes it here).</summary>
        public void SetTrigger(string name) => Set(name, true);
        public void ResetTrigger(string name) => Set(name, false);
        public void SetInteger(string name, int value) => Set(name, value);
        public int GetInteger(string name) => mParameters.TryGetValue(name, out var v) && v is int i ? i : 0;
        public void SetFloat(string name, float value) => Set(name, value);
        public float GetFloat(string name) => mParameters.TryGetValue(name, out var v) && v is float f ? f : 0f;

        public void Play(string stateName) => mState = stateName;
        public void Play(string stateName, int layer) => mState = stateName;
        public void Play(string stateName, int layer, float normalizedTime) => mState = stateName;
    }

    /// <summary>Script attached to an Animator state; the stand-in has no state machine that calls it.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Legacy animation player: keeps its clip and whether it plays.</summary>
    public class Animation : Behaviour
    {
        bool mPlaying;
        public AnimationClip clip { get; set; }
        public bool isPlaying => mPlaying && isActiveAndEnabled;
        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play()
        {
            if (clip == null) return false;
            mPlaying = true;
            return true;
        }
        public void Stop() => mPlaying = false;
    }

    // ---- sound ----

    /// <summary>Keeps its clip, volume and whether it plays; makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        float mVolume = 1f;
        bool mPlaying;

        public AudioClip clip { get; set; }
        public float volume { get => mVolume; set => mVolume = Mathf.Clamp01(value); }
        public bool loop { get; set; }
        public bool isPlaying => mPlaying && isActiveAndEnabled;

        public void Play() { if (clip != null) mPlaying = true; }
        public void Stop() => mPlaying = false;
        /// <summary>Plays a clip once over whatever plays; it does not change clip or isPlaying here.</summary>
        public void PlayOneShot(AudioClip clip) { }
        public void PlayOneShot(AudioClip clip, float volumeScale) { }
    }

    // ---- effects and renderers ----

    public class ParticleSystem : Component { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class TrailRenderer : Renderer { }
}

namespace UnityEngine.Audio
{
    /// <summary>A mixer whose exposed parameters (e.g. "Volume" in dB) are kept by name.</summary>
    public class AudioMixer : Object
    {
        // Replaced, never changed in place, so a copy of this asset never shares later changes.
        Dictionary<string, float> mFloats = new Dictionary<string, float>();

        public bool SetFloat(string name, float value) { mFloats = new Dictionary<string, float>(mFloats) { [name] = value }; return true; }
        /// <summary>False when the parameter was never set.</summary>
        public bool GetFloat(string name, out float value) => mFloats.TryGetValue(name, out value);
    }
}
