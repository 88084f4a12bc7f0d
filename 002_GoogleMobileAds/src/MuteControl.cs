/*
 * Shows a sound on/off button and keeps it in step with the static Muted flag shared by every
 * instance. toggle switches music and sound effect volumes together between 0 and 1. When Muted
 * changes, Update refreshes the sprite in every enabled instance.
 */
using UnityEngine;
using UnityEngine.UI;

public class MuteControl : MonoBehaviour
{
    public static bool Muted = false;
    bool previousMuted;
    public Sprite onGraphic;
    public Sprite offGraphic;
    Image graphicImage;

    void OnEnable()
    {
        // previousMuted starts opposite to Muted. If the volume read below leaves Muted unchanged,
        // the first Update still sees a difference and refreshes the sprite.
        if (Muted)
        {
            previousMuted = false;
        }
        else
        {
            previousMuted = true;
        }
        graphicImage = GetComponent<Image>();
        // PlayerPrefs.GetFloat returns 0 for a missing key, so on a first run the music volume
        // reads as 0 and the button shows muted.
        PlayMusic.volume = PlayerPrefs.GetFloat("MusicVolume");
        PlaySFX.volume = PlayerPrefs.GetFloat("SFXVolume");
        if (PlayMusic.volume == 0.0f)
        {
            Muted = true;
        }
        else
        {
            Muted = false;
        }
        initialize();
    }

    void initialize()
    {
        // The sprite follows the music volume, not the sound effect volume.
        if (PlayMusic.volume == 0.0f)
        {
            graphicImage.sprite = offGraphic;
        }
        else
        {
            graphicImage.sprite = onGraphic;
        }
    }

    void Update()
    {
        if (previousMuted != Muted)
        {
            previousMuted = Muted;
            initialize();
        }
    }

    /// <summary>
    /// Both volumes go to 0 or to 1 based on the music volume alone. For example, music 0.5 with
    /// sound effects 0.3 sets both to 0.
    /// </summary>
    public void toggle()
    {
        if (PlayMusic.volume == 0.0f)
        {
            PlayMusic.volume = 1.0f;
            PlaySFX.volume = 1.0f;
            Muted = false;
            graphicImage.sprite = onGraphic;
        }
        else
        {
            PlayMusic.volume = 0.0f;
            PlaySFX.volume = 0.0f;
            Muted = true;
            graphicImage.sprite = offGraphic;
        }
    }
}
