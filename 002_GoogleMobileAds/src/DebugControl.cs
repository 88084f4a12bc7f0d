/*
 * Rewrites a debug text every frame with the version, averaged FPS, audio voice count, music and
 * level state and the max score, all read from the game's static controllers.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using UnityEngine.UI;

public class DebugControl : MonoBehaviour
{
	public Text debugText;
	private float fps;
	public int sampleFrames = 30;
	private List<float> frameTimes = new List<float> ();
	
	void Update ()
	{	
		fpsCalculate ();
		// The text is rebuilt from empty each frame, so nothing accumulates across frames.
		debugText.text = string.Empty;
		debugText.text += "V" + __Init__.init.version.ToString () + "\n";
		debugText.text += fps.ToString ("F2") + "FPS\n";
		debugText.text += "Voices:" + PlaySFX.playSFX.audioSources.Count.ToString () + "\n";
		debugText.text += "Track:" + PlayMusic.playMusic.song.ToString () + "\n";
		debugText.text += "Volume:" + PlayMusic.volume.ToString ("F2") + "\n";
		debugText.text += "Total Notes:" + LevelControl.levelControl.totalNotes.ToString () + "\n";
		debugText.text += "Notes Hit:" + LevelControl.levelControl.notesHit.ToString () + "\n";
		debugText.text += "Custom Song Name:" + LevelControl.levelControl.customSongName + "\n";
		debugText.text += "Recording:" + LevelControl.levelControl.recording.ToString () + "\n";
		debugText.text += "Custom Song:" + LevelControl.levelControl.custom.ToString () + "\n";
		debugText.text += "Max Score:" + ScoreControl.scoreControl.maxScore.ToString () + "\n";
	}

	//Catch frames over time and determine average FPS based on that
	void fpsCalculate ()
	{
		frameTimes.Add (Time.unscaledDeltaTime);
		
		// The average is computed when the list reaches sampleFrames - 1 entries, so with the
		// default 30 it covers 29 frames; fps stays 0 until the first average.
		if (frameTimes.Count () == sampleFrames - 1) {
			DisplayAverageFPS ();
			frameTimes.Clear ();            
		}
	}
	
	//Calculate fps
	void DisplayAverageFPS ()
	{
		// Inverse of the mean frame time; a 0.02 s mean gives 50 FPS.
		fps = 1 / frameTimes.Average ();
	}
}
