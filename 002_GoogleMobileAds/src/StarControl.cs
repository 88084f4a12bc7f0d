/*
 * Copies GameControl.gameControl.stars into a text, rewriting it only when the value changes.
 * OnEnable resets the cache to -1, so the text refreshes on the first frame after each enable.
 */
using UnityEngine;
using UnityEngine.UI;

public class StarControl : MonoBehaviour
{
    public Text starsText;
    int previousStars;
    
    void OnEnable()
    {
        previousStars = -1;
    }

    // Update is called once per frame
    void Update()
    {
        if (previousStars != GameControl.gameControl.stars)
        {
            previousStars = GameControl.gameControl.stars;
            starsText.text = GameControl.gameControl.stars.ToString();
        }
    }
}
