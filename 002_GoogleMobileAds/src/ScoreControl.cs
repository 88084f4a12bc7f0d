using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// In-game score readout and the star rating of the score against maxScore.
/// </summary>
public class ScoreControl : MonoBehaviour
{
    public static ScoreControl scoreControl;

    /// <summary>
    /// Set by LevelControl.setStarScore to 90 % of a perfect run.
    /// </summary>
    public int maxScore;
    public int stars;

    public Text scoreText;

    // Use this for initialization
    void Start()
    {
        scoreControl = this;
    }

    // Update is called once per frame
    void Update()
    {
        int score = LevelControl.levelControl.score;
        scoreText.text = score.ToString();
        // One star for each full quarter of maxScore, at most 4. A chart with no notes gives 0.
        if (maxScore > 0)
        {
            stars = Mathf.Min(4, score * 4 / maxScore);
        }
        else
        {
            stars = 0;
        }
    }
}
