/*
 * Screen shown after a recording ends. While it renders, Update copies the song name and the
 * recorded note count into its texts each frame. Its buttons return home, go back to the
 * choreography list, record again or save the take under a name. save passes the recorder's button
 * and time arrays to __Init__, and RecordGameControl builds those arrays in state 2 before it
 * shows this menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class RecordEndMenu : MonoBehaviour {
    public static RecordEndMenu recordEndMenu;
    public bool renderOnStart;
    public Text songNameText;
    public Text noteCountText;
    public InputField customSongName;
    public bool rendering;
    // Use this for initialization
    void Start () {
        recordEndMenu = this;
        render(renderOnStart);
    }
	
	// Update is called once per frame
	void Update () {
        // Skips while LevelControl's static instance is not set; the count is the length of the
        // recorder's data list.
        if (LevelControl.levelControl && rendering) {
            songNameText.text = LevelControl.levelControl.level.songName;
            noteCountText.text = RecordGameControl.recordGameControl.data.Count.ToString();
        }
        
    }

    public void home () {
        render(false);
        // The recorder is paused rather than restarted, so its song halts before the main menu
        // appears.
        RecordGameControl.recordGameControl.pause();
        RecordGameControl.recordGameControl.render(false);
        MainMenuControl.mainMenuControl.render(true);
        UIDJBoardControl.uIDJBoardControl.render(false);
        EnvironmentControl.environmentControl.render(true);
        
    }

    public void selectSong () {
        render(false);
        RecordGameControl.recordGameControl.render(false);
        UIDJBoardControl.uIDJBoardControl.render(false);
        EnvironmentControl.environmentControl.render(false);
        
        ChoreographyListSelect.choreographyListSelect.render(true);
    }

    /// <summary>
    /// Showing the recorder before restart lets its Update run the countdown again from state 0.
    /// </summary>
    public void restart () {
        render(false);
        RecordGameControl.recordGameControl.render(true);
        RecordGameControl.recordGameControl.restart();
        UIDJBoardControl.uIDJBoardControl.render(true);
        EnvironmentControl.environmentControl.render(true);
        
    }

    /// <summary>
    /// An empty name is refused; any other name is saved through __Init__.
    /// </summary>
    public void save () {
        if(customSongName.text.Length > 0){
            __Init__.init.saveCustomSong(customSongName.text, LevelControl.levelControl.level.song.name, RecordGameControl.recordGameControl.button, RecordGameControl.recordGameControl.noteTimes);
            // Any PlayerPrefs entry stored under the new name is removed once the song is saved.
            if(PlayerPrefs.HasKey(customSongName.text)){
                PlayerPrefs.DeleteKey(customSongName.text);
            }
            selectSong();
        } else {
            MessageBox.messageBox.showMessage("Uh oh!","The custom song name must be at least 1 character in length.");
        }
    }
	public void render(bool ans){
        // rendering gates the text refresh in Update.
        rendering = ans;
        foreach (Transform child in gameObject.transform) {
            child.gameObject.SetActive(ans);
        }
    }
}
