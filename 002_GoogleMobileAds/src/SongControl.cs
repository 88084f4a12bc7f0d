/*
 * Fills one row of the song list from values set on it beforehand. SongSelectControl assigns
 * level, names and the three score fields, then calls setCredentials, which writes the texts and
 * lights the stars. Custom rows leave the name and artist texts untouched and only fill the score
 * texts and stars.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic; // include Collections.Generic for doing lists

public class SongControl : MonoBehaviour
{

    public bool custom;
    public Level level;
    public string songName;
    public string artistName;

    public int percentage;
    public int score;
    public int stars;

    public Transform starsPrefab;

    public Text songNameText;
    public Text lockedSongNameText;
    public Text artistNameText;
    public Text percentageText;
    public Text scoreText;

    public void setCredentials()
    {
        if (custom)
        {
            // A zero percentage is treated as not played: both score texts are blanked instead of
            // showing 0% and 0.
            if (percentage != 0)
            {
                percentageText.text = percentage.ToString() + "%";
                scoreText.text = score.ToString();
            }
            else
            {
                percentageText.text = string.Empty;
                scoreText.text = string.Empty;
            }
            checkStars(starsPrefab, stars);
        }
        else
        {
            songNameText.text = songName;
            lockedSongNameText.text = songName;
            artistNameText.text = artistName;
            if (percentage != 0)
            {
                percentageText.text = percentage.ToString() + "%";
                scoreText.text = score.ToString();
            }
            else
            {
                percentageText.text = string.Empty;
                scoreText.text = string.Empty;
            }
            checkStars(starsPrefab, stars);
        }
    }

    /// <summary>
    /// The parameter hides the stars field; callers pass the prefab transform here and the count as
    /// starAmount. Each direct child is a slot whose first child is the sprite. A count of 4 lights
    /// every slot in magenta. Otherwise slot i shows only when starAmount &gt;= i + 1, so 2 stars
    /// light slots 0 and 1.
    /// </summary>
    void checkStars(Transform stars, int starAmount)
    {
        int index = 0;
        foreach (Transform star in stars)
        {
            Transform starSpriteTransform = star.GetChild(0);
            if (starAmount == 4)
            {
                starSpriteTransform.gameObject.SetActive(true);
                starSpriteTransform.GetComponent<RawImage>().color = Color.magenta;
            }
            else
            {
                // Every slot is hidden first, so a refreshed row with fewer stars drops the ones
                // it showed before.
                starSpriteTransform.gameObject.SetActive(false);
                if (starAmount >= index + 1)
                {
                    starSpriteTransform.gameObject.SetActive(true);
                }
            }
            index++;
        }
    }
}
