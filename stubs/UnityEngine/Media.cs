// Stand-in for the Unity engine: art and sound assets and the components that play them (Animator,
// Animation, AudioSource, AudioMixer, particles, renderers), state only: nothing is drawn or heard.
using System.Collections.Generic;

namespace UnityEngine
{
    // ---- assets: blank ones are made with their public constructors ----

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Material : Object { }

    public class AnimationClip : Object { }

    /// <summary>A data asset that is not attached to a game object.</summary>
    public class ScriptableObject : Object { }

    // ---- animation ----

    /// <summary>The state an Animator is in; no controller runs, so it carries nothing.</summary>
    public struct AnimatorStateInfo { }

    /// <summary>Keeps its parameters; no state machine runs.</summary>
    public class Animator : Behaviour
    {
        // Replaced, never changed in place, so a copy of this component never shares later changes.
        Dictionary<string, object> mParameters = new Dictionary<string, object>();

        void Set(string name, object value) => mParameters = new Dictionary<string, object>(mParameters) { [name] = value };

        public void SetBool(string name, bool value) => Set(name, value);
        public bool GetBool(string name) => mParameters.TryGetValue(name, out var v) && v is bool b && b;
        /// <summary>Sets the trigger; no transition consumes it here.</summary>
        public void SetTrigger(string name) => Set(name, true);
        public void SetInteger(string name, int value) => Set(name, value);
        public int GetInteger(string name) => mParameters.TryGetValue(name, out var v) && v is int i ? i : 0;
    }

    /// <summary>Script attached to an Animator state; the stand-in has no state machine that calls it.</summary>
    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    /// <summary>Legacy animation player: keeps its clip.</summary>
    public class Animation : Behaviour
    {
        public AnimationClip clip { get; set; }
        /// <summary>Plays the default clip; false when there is none.</summary>
        public bool Play() => clip != null;
    }

    // ---- sound ----

    /// <summary>Keeps its clip and whether it plays; makes no sound.</summary>
    public class AudioSource : Behaviour
    {
        bool mPlaying;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public bool isPlaying => mPlaying && isActiveAndEnabled;

        public void Play() { if (clip != null) mPlaying = true; }
        /// <summary>Plays a clip once over whatever plays; it does not change clip or isPlaying here.</summary>
        public void PlayOneShot(AudioClip clip) { }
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
