using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Results screen. LevelControl fills in the run's figures; Update keeps the result, then counts
/// up the score, shows percentage and streak, and lights the stars one at a time.
/// </summary>
public class EndMenuControl : MonoBehaviour
{
    public static EndMenuControl endMenuControl;

    public int stars;
    public int notesHit;
    public int totalNotes;
    public int score;
    public int highestStreak;

    /// <summary>
    /// 0 keep the result, 1 count the score, 2 percentage and streak, 3 stars, 4 rest.
    /// </summary>
    public int state;
    public float delta;

    public Text scoreText;
    public Text percentageText;
    public Text streakText;
    /// <summary>
    /// Each star icon lights through its child 0, as in SongControl.
    /// </summary>
    public Transform starIcons;
    public float countTime = 1f;
    public float starDelay = 0.3f;
    public bool rendering;

    int percentage;
    int starsShown;

    // Use this for initialization
    void Start()
    {
        endMenuControl = this;
        render(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (!rendering)
        {
            return;
        }
        if (state == 0)
        {
            keepResult();
            scoreText.text = "0";
            percentageText.text = string.Empty;
            streakText.text = string.Empty;
            starsShown = 0;
            state++;
        }
        else if (state == 1)
        {
            delta += Time.deltaTime;
            scoreText.text = Mathf.RoundToInt(Mathf.Lerp(0, score, delta / countTime)).ToString();
            if (delta >= countTime)
            {
                delta = 0f;
                state++;
            }
        }
        else if (state == 2)
        {
            percentageText.text = percentage.ToString() + "%";
            streakText.text = highestStreak.ToString();
            state++;
        }
        else if (state == 3)
        {
            delta += Time.deltaTime;
            if (starsShown >= stars)
            {
                state++;
            }
            else if (delta >= starDelay)
            {
                delta = 0f;
                starIcons.GetChild(starsShown).GetChild(0).gameObject.SetActive(true);
                starsShown++;
            }
        }
    }

    /// <summary>
    /// Saves a better score, adds the stars earned and unlocks the next level when this was the
    /// last unlocked one and earned a star.
    /// </summary>
    void keepResult()
    {
        percentage = 0;
        if (totalNotes > 0)
        {
            percentage = notesHit * 100 / totalNotes;
        }
        Level level = LevelControl.levelControl.level;
        int difficulty = GameControl.gameControl.difficulty;
        if (score > (int)__Init__.init.readScore(level.song.name, difficulty)[2])
        {
            __Init__.init.saveScore(level.song.name, difficulty, stars, percentage, score);
        }
        __Init__.init.addStars(stars);
        GameControl.gameControl.stars = PlayerPrefs.GetInt("stars");

        string progressKey = "currentProgress-" + difficulty.ToString();
        int index = System.Array.IndexOf(__Init__.init.levels, level);
        if (index == PlayerPrefs.GetInt(progressKey) && index < __Init__.init.levels.Length - 1 && stars > 0)
        {
            PlayerPrefs.SetInt(progressKey, index + 1);
        }
    }

    public void resetStars()
    {
        foreach (Transform star in starIcons)
        {
            star.GetChild(0).gameObject.SetActive(false);
        }
    }

    public void render(bool ans)
    {
        rendering = ans;
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }
    }
}
