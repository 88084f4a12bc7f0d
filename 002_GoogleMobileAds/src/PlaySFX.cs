/*
 * Sound-effect player shared through a static instance. Each sound gets its own AudioSource
 * component, added to this GameObject and kept in audioSources. Update destroys the sources that
 * have stopped. It also saves a changed static volume under SFXVolume in PlayerPrefs and applies
 * it to the sources still playing.
 */
using UnityEngine;
using System.Collections;

public class PlaySFX : MonoBehaviour {
    public static PlaySFX playSFX;
    public static float volume;
    private float previousVolume;
    public AudioClip[] audioClips;
    /// <summary>
    /// Holds AudioSource components only; Update casts each element as it enumerates the list.
    /// </summary>
    public ArrayList audioSources = new ArrayList();
    public float maxWorldDistance = 30;
	// Use this for initialization
	void Start () {
        playSFX = GetComponent<PlaySFX>();
        if(PlayerPrefs.HasKey("SFXVolume")){
            volume = PlayerPrefs.GetFloat("SFXVolume");
        } else {
            PlayerPrefs.SetFloat("SFXVolume", 1);
            volume = 1;
        }
	}

    void Update () {
        // A new list is built from the sources still playing, because items cannot be removed from
        // audioSources while it is enumerated; components already destroyed test false and are
        // dropped.
        ArrayList tmp = new ArrayList();
        foreach (AudioSource source in audioSources){
            if(source){
                if(source.isPlaying){
                    tmp.Add(source);
                } else {
                    Destroy(source);
                }
            }
        }
        audioSources = tmp;
        if(previousVolume != volume){
            previousVolume = volume;
            PlayerPrefs.SetFloat("SFXVolume", volume);
            if(PlayerPrefs.HasKey("SFXVolume")){
            } else {
                volume = 1;
                PlayerPrefs.SetFloat("SFXVolume", volume);
            }
            // Only sources still playing get the new volume; a sound started later reads it in
            // PlaySfx or PlayAudioClip.
            foreach (AudioSource audioSource in audioSources) {
                audioSource.volume = volume;
            }
        }
    }

    //Play Sound Methods
    public void PlaySfx(int sfxNum){
        // sfxNum indexes audioClips, so it must lie within that array's bounds.
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSources.Add(audioSource);
        audioSource.clip = audioClips[sfxNum];
        audioSource.loop = false;
        audioSource.volume = volume;
        audioSource.Play();
    }

    /// <summary>
    /// Returns the AudioSource so a caller can adjust it later, for example through updateVolume.
    /// </summary>
    public AudioSource PlayAudioClip(AudioClip audioClip, bool sound3D, Transform objectSource, bool randomizePitch){
        AudioSource audioSource = gameObject.AddComponent<AudioSource>();
        audioSources.Add(audioSource);
        audioSource.clip = audioClip;
        audioSource.loop = false;
        float volumeScale = 1f;
        //Get Volume Scale
        if(sound3D){
            Transform player = objectSource;
            float distance = Vector3.Distance(objectSource.position, player.position);
            // The scale falls linearly with the computed distance: with maxWorldDistance 30, a
            // distance of 15 gives 0.5, and anything beyond 30 gives 0.
            if(distance > maxWorldDistance){
                volumeScale = 0;
            } else {
                volumeScale = 1-(distance / maxWorldDistance);
            }
        }
        if(randomizePitch){
            // Pitch varies by up to 15% either way.
            audioSource.pitch = Random.Range(0.85f, 1.15f);
        }
		audioSource.volume = volume * volumeScale;
        audioSource.Play();
        return audioSource;
    }

    /// <summary>
    /// Recomputes the same distance scale as PlayAudioClip and applies it, times the current
    /// volume, to an existing source.
    /// </summary>
    public void updateVolume(AudioSource audioSource, bool sound3D, Transform objectSource){
        float volumeScale = 1f;
        //Get Volume Scale
        if(sound3D){
            Transform player = objectSource;
            float distance = Vector3.Distance(objectSource.position, player.position);
            if(distance > maxWorldDistance){
                volumeScale = 0;
            } else {
                volumeScale = 1-(distance / maxWorldDistance);
            }
        }
        audioSource.volume = volume * volumeScale;
    }

}
