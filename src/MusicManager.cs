/*
 * Keeps the music AudioSource and its clip table in static fields filled by Awake from the
 * inspector array, so the static Play, PlayOnce, Stop and Volume calls work only after that Awake.
 */
using UnityEngine;
using System;


[Serializable]
public class MusicManager : MonoBehaviour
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

        for (int i = 0; i < auxAudioClips.Length; i++) {
            audioClips[i] = auxAudioClips[i];
            auxAudioClips[i]=null;
        }
        auxAudioClips = null;
        audioSource.loop = true;
        Volume(1);
    }

    public static void Play (int soundId) {
        audioSource.loop=true;
        // Play starts the assigned clip from its beginning, even if that same track was already
        // playing.
        audioSource.clip=audioClips[soundId];
        audioSource.Play();
    }

    public static void PlayOnce (int soundId) {
        audioSource.loop=false;
        audioSource.clip=audioClips[soundId];
        audioSource.Play();
    }

    public static void Stop () {
        audioSource.Stop();
    }

    public static void Volume (float vol) {
        audioSource.volume = vol;
    }

}
