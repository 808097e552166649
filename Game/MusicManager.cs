/*
 * Switches background music on scene change, playing GameMusic in the Game scene and MenuMusic in
 * any other. Setting the clip and calling Play restarts playback even when the clip is unchanged.
 */
using UnityEngine;

public class MusicManager : MonoBehaviour {
    public AudioClip MenuMusic;
    public AudioClip GameMusic;
    AudioSource mAudioSource;
    // Use this for initialization
    void Start() {
        mAudioSource = GetComponent<AudioSource>();
        GameManager.OnScensChanged += OnScensChanged;
    }

    void OnScensChanged(Scenes scenes) {
        if (scenes == Scenes.Game) {
            PlayMusic(GameMusic);
        } else {
            PlayMusic(MenuMusic);
        }
    }

    void PlayMusic(AudioClip clip) {
        mAudioSource.clip = clip;
        mAudioSource.Play();
    }
}
