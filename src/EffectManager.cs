/*
 * Plays sound effects through one AudioSource held in a static field, so any code can call
 * PlaySound by index once Awake has run. Awake copies the inspector clips into the static array
 * and plays each one while muted at zero volume, and Start schedules MuteOff three seconds later
 * to restore sound.
 */
using UnityEngine;
using System;

[Serializable]
public class EffectManager : MonoBehaviour
{
    [NonSerialized]
    public static AudioClip[] audioClips;
    [NonSerialized]
    public static AudioSource audioSource;

    public AudioClip[] auxAudioClips;

    public virtual void Awake () {
        gameObject.AddComponent(typeof(AudioSource));
        audioSource = GetComponent<AudioSource>();
        audioClips = new AudioClip[auxAudioClips.Length];
        audioSource.volume = 0;
        GetComponent<AudioSource>().mute = true;

        for (int i = 0; i < auxAudioClips.Length; i++) {
            audioClips[i] = auxAudioClips[i];
            auxAudioClips[i]=null;
			PlaySound(i);
        }
        
    }
    
    public virtual void Start () {
        Invoke("MuteOff",3);
    }

    /// <summary>
    /// soundId indexes the clips in the order of auxAudioClips; an id outside that range throws.
    /// </summary>
    public static void PlaySound (int soundId) {
        audioSource.PlayOneShot(audioClips[soundId]);
    }
    
    public virtual void MuteOff () {
        GetComponent<AudioSource>().mute = false;
        audioSource.volume = 1;
        auxAudioClips = null;
    }

}
