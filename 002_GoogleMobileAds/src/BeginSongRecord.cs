/*
 * Chooses this level, switches into recording mode, and swaps the song list for the dance move
 * picker.
 */
using UnityEngine;

public class BeginSongRecord : MonoBehaviour
{
    public Level level;
    public int cost = 4;

    public void selectStage() {
        LevelControl.levelControl.level = level;
        LevelControl.levelControl.recording = true;

        ChoreographySongSelect.choreographySongSelect.render(false);
        SelectDanceMoves.selectDanceMoves.render(true);
        SelectDanceMoves.selectDanceMoves.recording = true;
        SelectDanceMoves.selectDanceMoves.recording = true;
    }
}
