/*
 * Holds one song's chart: per-difficulty note times, lengths and buttons, plus the active set that
 * setDifficulty points at one of them.
 */
using UnityEngine;

public class Level : MonoBehaviour
{
	public float songOffset = 0;
	public float[] noteTimes;
	public float[] noteLength;
	public int[] button;
	public float[] easyNoteTimes;
	public float[] easyNoteLength;
	public int[] easyButton;
	public float[] mediumNoteTimes;
	public float[] mediumNoteLength;
	public int[] mediumButton;
	public float[] hardNoteTimes;
	public float[] hardNoteLength;
	public int[] hardButton;
	public AudioClip song;
	public string artist;
	public string songName;

	/// <summary>
	/// Arrays are assigned by reference, not copied; any num other than 0, 1 or 2 leaves the active
	/// arrays unchanged.
	/// </summary>
	public void setDifficulty(int num){
		if (num == 0) {
			noteTimes = easyNoteTimes;
			noteLength = easyNoteLength;
			button = easyButton;
		} else if (num == 1) {
			noteTimes = mediumNoteTimes;
			noteLength = mediumNoteLength;
			button = mediumButton;
		} else if (num == 2) {
			noteTimes = hardNoteTimes;
			noteLength = hardNoteLength;
			button = hardButton;
		}
	}
}
