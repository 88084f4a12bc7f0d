/*
 * Background-music player shared through a static instance. Other code changes the static volume;
 * Update notices the change, saves it under MusicVolume in PlayerPrefs and applies it. ChangeSong
 * plays musicList entries by index, and ChangeAudioClip and stop handle any other clip or halt
 * playback.
 */
using UnityEngine;

public class PlayMusic : MonoBehaviour {
    public AudioClip[] musicList;
    //Tracking Variables
    private int previousSong = -1;
    public int song;
    //Control Variables
    public AudioSource music;
    public static float volume;
    private float previousVolume;
    public static PlayMusic playMusic = null;
    /// <summary>
    /// An AudioSource is added when the object has none; the saved volume, or 1 when none is
    /// stored, is applied.
    /// </summary>
    void OnEnable() {
        playMusic = GetComponent<PlayMusic>();
        music = GetComponent<AudioSource>();
        if(!music){
            music = gameObject.AddComponent<AudioSource>();
        }
        music.loop = true;
        if(PlayerPrefs.HasKey("MusicVolume")){
            volume = PlayerPrefs.GetFloat("MusicVolume");
        } else {
            music.volume = 1;
            PlayerPrefs.SetFloat("MusicVolume", 1);
            volume = 1;
        }
        music.volume = volume;
    }

    void Update() {
        if(previousVolume != volume){
            previousVolume = volume;
            PlayerPrefs.SetFloat("MusicVolume", volume);
            if(PlayerPrefs.HasKey("MusicVolume")){
                music.volume = volume;
            } else {
                music.volume = 1;
                PlayerPrefs.SetFloat("MusicVolume", music.volume);
            }
        }
    }

    public void ChangeSong(int songNum, bool yesLoop) {
        // Requesting the song already playing does nothing, so it is not restarted from the
        // beginning.
        if(songNum != previousSong){
            previousSong = songNum;
            music.clip = musicList[songNum];
            music.Play();
            music.loop = yesLoop;
        }
    }

    public void ChangeAudioClip (AudioClip song) {
        previousSong = -1;
        music.Stop();
        music.clip = song;
        music.Play();
        music.loop = false;
    }

    public void stop () {
        previousSong = -1;
        music.Stop();
    }
}
