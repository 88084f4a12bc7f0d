/*
 * Pause-menu actions that switch the game between three modes: LevelControl's recording flag is
 * tested, then its custom flag, and anything else is treated as the normal game with
 * GameUIControl. pause shows this menu and hides the active play screen. The other actions hide
 * the menu and then resume, restart or leave that screen. All of them reach other screens through
 * static instances and render calls, so those instances must have been set in their own Start
 * methods first.
 */
using UnityEngine;

public class PauseMenuControl : MonoBehaviour {
    public static PauseMenuControl pauseMenuControl;

	// Use this for initialization
	void Start () {
        // Set in Start, so other scripts can reach the menu only after this object has started.
        pauseMenuControl = this;
        render(false);
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Only the children are toggled; this object stays active, so its button handlers keep working
    /// while the menu is hidden.
    /// </summary>
    public void render(bool ans){
        foreach (Transform child in gameObject.transform) {
            child.gameObject.SetActive(ans);
        }
    }

    public void pause () {
        PauseMenuControl.pauseMenuControl.render(true);
        UIDJBoardControl.uIDJBoardControl.render(false);
        if(LevelControl.levelControl.recording){
            RecordGameControl.recordGameControl.pause();
            RecordGameControl.recordGameControl.render(false);
        } else if(LevelControl.levelControl.custom){
            ChoreoWatchControl.choreoWatchControl.render(false);
            GameControl.gameControl.pauseGame();
        } else {
            GameUIControl.gameUIControl.render(false);
            GameControl.gameControl.pauseGame();
        }
    }

    /// <summary>
    /// The DJ board comes back in recording and normal modes but stays hidden in custom mode, even
    /// though pause hid it in every mode.
    /// </summary>
    public void close () {
        pauseMenuControl.render(false);
        if(LevelControl.levelControl.recording){
            UIDJBoardControl.uIDJBoardControl.render(true);
            RecordGameControl.recordGameControl.resume();
            RecordGameControl.recordGameControl.render(true);
        } else if(LevelControl.levelControl.custom){
            ChoreoWatchControl.choreoWatchControl.render(true);
            GameControl.gameControl.resumeGame();
        } else {
            UIDJBoardControl.uIDJBoardControl.render(true);
            GameUIControl.gameUIControl.render(true);
            GameControl.gameControl.resumeGame();
        }
    }

    public void home () {
        PauseMenuControl.pauseMenuControl.render(false);
        GameControl.gameControl.stopGame();
        MainMenuControl.mainMenuControl.render(true);
        EnvironmentControl.environmentControl.render(true);
    }

    /// <summary>
    /// Outside recording, both remaining branches call the same startGame; in recording the
    /// recorder is shown and restarted and the DJ board reappears.
    /// </summary>
    public void restart () {
        PauseMenuControl.pauseMenuControl.render(false);
        // Recording is checked first, as in pause and close.
        if(LevelControl.levelControl.recording){
            RecordGameControl.recordGameControl.restart();
            RecordGameControl.recordGameControl.render(true);
            UIDJBoardControl.uIDJBoardControl.render(true);
        } else if(LevelControl.levelControl.custom){
            GameControl.gameControl.startGame();
        } else {
            GameControl.gameControl.startGame();
        }
    }

    /// <summary>
    /// Custom is tested before recording here, but both lead to the choreography list, so the order
    /// does not change the result; only the normal game returns to song selection.
    /// </summary>
    public void selectLevel () {
        PauseMenuControl.pauseMenuControl.render(false);
        GameControl.gameControl.stopGame();
        EnvironmentControl.environmentControl.render(true);
        if(LevelControl.levelControl.custom){
            ChoreographyListSelect.choreographyListSelect.render(true);
        } else if(LevelControl.levelControl.recording){
            ChoreographyListSelect.choreographyListSelect.render(true);
        } else {
            SongSelectControl.songSelectControl.render(true);
        }
    }

}
