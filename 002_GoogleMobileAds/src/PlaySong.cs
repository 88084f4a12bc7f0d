/*
 * Button handler that takes the level from the SongControl on the parent of the last pressed
 * button, clears recording mode, and moves from song selection to dance-move selection.
 */
using UnityEngine;

public class PlaySong : MonoBehaviour {

    public void selectStage () {
        LevelControl.levelControl.level = ButtonControl.lastButtonPressed.transform.parent.GetComponent<SongControl>().level;
        LevelControl.levelControl.recording = false;
        SongSelectControl.songSelectControl.render(false);
        SelectDanceMoves.selectDanceMoves.render(true);
        SelectDanceMoves.selectDanceMoves.recording = false;
    }

}
