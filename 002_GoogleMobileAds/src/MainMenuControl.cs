using UnityEngine;

public class MainMenuControl : MonoBehaviour
{
    public static MainMenuControl mainMenuControl;

    // Use this for initialization
    void Start()
    {
        mainMenuControl = this;
        render(true);
    }

    // Update is called once per frame
    void Update()
    {
    }

    /// <summary>
    /// Showing the menu clears recording and custom on LevelControl when one exists; hiding it
    /// keeps them.
    /// </summary>
    public void render(bool ans)
    {
        foreach (Transform child in transform)
        {
            child.gameObject.SetActive(ans);
        }
        if (ans && LevelControl.levelControl)
        {
            LevelControl.levelControl.recording = false;
            LevelControl.levelControl.custom = false;
        }
    }

    public void choreograph()
    {
        //show custom ui
        LevelControl.levelControl.custom = true;

        render(false);
        ChoreographyListSelect.choreographyListSelect.render(true);
        EnvironmentControl.environmentControl.render(false);
    }

    /// <summary>
    /// Opens difficulty selection for a normal, scored play.
    /// </summary>
    public void start()
    {
        LevelControl.levelControl.custom = false;
        render(false);
        DifficultyMenuControl.difficultyMenuControl.render(true);
        EnvironmentControl.environmentControl.render(false);
    }
}
