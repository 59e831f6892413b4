/*
 * Plays one-shot clips through the object's AudioSource: fixed clips for UI clicks and level
 * results, and player clips looked up by name. Start replaces the inspector-assigned source with
 * the component on this object.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {
    public AudioSource audioSource;
    public AudioClip uiButtonClick;
    public AudioClip levelSuccess;
    public AudioClip levelFail;
    public PlayerSounds playerSounds;

    void Start () {
        audioSource = GetComponent<AudioSource> ();
    }

    /// <summary>
    /// Plays the player clip named type; an unknown type plays nothing.
    /// </summary>
    public void PlayAudio (string type = "", float volume = 1f) {
        // Array.Find returns the first clip with exactly this name, so when names repeat the later
        // clips are never played.
        AudioClip clip = System.Array.Find(playerSounds.clips, c => c.name == type);
        if (clip) {
            audioSource.PlayOneShot(clip, volume);
        }
    }

    public void PlayUIButtonClickSound()
    {
        audioSource.PlayOneShot(uiButtonClick, 1f);
    }

    public void PlayLevelSuccessSound()
    {
        audioSource.PlayOneShot(levelSuccess, 1f);
    }

    public void PlayLevelFailSound()
    {
        audioSource.PlayOneShot(levelFail, 1f);
    }
}
