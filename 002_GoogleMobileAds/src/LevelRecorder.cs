/*
 * Records a chart from the keyboard while the level's song plays, then writes it into the Level.
 * State 0 counts down delay seconds and starts the song. State 1 logs each key release in data as
 * press time, hold time and button number. State 2 turns data into three parallel arrays and
 * stores them in the level's current fields and in the slot for difficulty. State 3 matches no
 * branch, so recording happens once per component.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelRecorder : MonoBehaviour {


	/// <summary>
	/// Each entry is an ArrayList of a float press time, a float hold time and an int button from 1
	/// to 6. Entries are added in release order.
	/// </summary>
	public System.Collections.ArrayList data = new System.Collections.ArrayList();
	private int state;
	private float delta;
	public float delay = 3f;

	public Level level;
	public int difficulty;
	public float[] noteTimes;
	public float[] noteLength;
	public int[] button;

	public Transform but1;
	public float timePressBut1;
	public float deltaLetGoBut1;

	public Transform but2;
	public float timePressBut2;
	public float deltaLetGoBut2;

	public Transform but3;
	public float timePressBut3;
	public float deltaLetGoBut3;

	public Transform but4;
	public float timePressBut4;
	public float deltaLetGoBut4;

	public Transform but5;
	public float timePressBut5;
	public float deltaLetGoBut5;

	public Transform but6;
	public float timePressBut6;
	public float deltaLetGoBut6;

	public Text countDown;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
		if( state == 0)
		{
			delta += Time.deltaTime;
			// This text is not rounded or cleared until the delay ends.
			countDown.text = (3.0f - delta + 0.4f).ToString("F0");
			if( delta > delay)
			{//assures time lag	
				countDown.text = string.Empty;
				// Resetting delta here makes every recorded press time relative to the song start.
				delta = 0f;
				playSong();
				state++;
			}
		}
		else if( state == 1)
		{//real states
			delta += Time.deltaTime;



			getInputs();

			if(LevelControl.levelControl)
			{
				// Recording ends when the music stops, including when Escape stops it. In custom
				// mode it also ends after 40 seconds.
				if( !PlayMusic.playMusic.music.isPlaying || (LevelControl.levelControl.custom && delta >= 40.0f) )
				{
					state++;
				}
			}
			else
			{
				if( !PlayMusic.playMusic.music.isPlaying)
				{
					state++;
				}
			}
		}
		else if( state == 2)
		{
			// The arrays are sized by the number of releases, so an empty recording produces empty
			// arrays.
			noteTimes = new float[data.Count];
			noteLength = new float[data.Count];
			button = new int[data.Count];


			{
			int i = 0;
			foreach (System.Collections.ArrayList list in data) {
				// The unboxing casts must match the stored types: press and hold times were added
				// as floats and the button literal as an int.
				noteTimes.SetValue((float)list[0], i);
				noteLength.SetValue((float)list[1], i);
				button.SetValue((int)list[2], i);
				i++;
			}
		}

			// The same array instances are assigned to both the generic fields and the difficulty
			// slot, so both point to the same arrays.
			level.noteTimes = noteTimes;
			level.noteLength = noteLength;
			level.button = button;
			level.artist = level.song.name;
			level.songName = level.song.name;
			level.transform.name = level.song.name;

			// A difficulty outside 0–2 fills only the generic fields.
			if(difficulty == 0)
			{
			level.easyButton =		button;
			level.easyNoteLength =	noteLength;
			level.easyNoteTimes =	noteTimes;
			}
			if(difficulty == 1)
			{			
				level.mediumButton =	button;
				level.mediumNoteLength =	noteLength;
				level.mediumNoteTimes =	noteTimes;
			}
			if(difficulty == 2)
			{
				level.hardButton =		button;
				level.hardNoteLength =	noteLength;
				level.hardNoteTimes =	noteTimes;
			}

			state++;
		}
	}

	void playSong()
	{
		PlayMusic.playMusic.ChangeAudioClip( level.song );
	}

	void getInputs()
	{
		//Button 1
		if(Input.GetKeyDown(KeyCode.Z))
		{
			buttonDown(but1);
			timePressBut1 = delta;
		}
		//Button 2
		if(Input.GetKeyDown(KeyCode.X))
		{
			buttonDown(but2);
			timePressBut2 = delta;
		}
		//Button 3
		if(Input.GetKeyDown(KeyCode.C))
		{
			buttonDown(but3);
			timePressBut3 = delta;
		}
		//Button 4
		if(Input.GetKeyDown(KeyCode.B))
		{
			buttonDown(but4);
			timePressBut4 = delta;
		}
		//Button 5
		if(Input.GetKeyDown(KeyCode.N))
		{
			buttonDown(but5);
			timePressBut5 = delta;
		}
		//Button 6
		if(Input.GetKeyDown(KeyCode.M))
		{
			buttonDown(but6);
			timePressBut6 = delta;
		}

		// The hold time grows on every frame the key is down, the press frame included, and resets
		// only when the key is released.
		if(Input.GetKey(KeyCode.Z))
		{
			deltaLetGoBut1 += Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.X))
		{
			deltaLetGoBut2 += Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.C))
		{
			deltaLetGoBut3 += Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.B))
		{
			deltaLetGoBut4 += Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.N))
		{
			deltaLetGoBut5 += Time.deltaTime;
		}
		if(Input.GetKey(KeyCode.M))
		{
			deltaLetGoBut6 += Time.deltaTime;
		}


		//Button 1
		if(Input.GetKeyUp(KeyCode.Z))
		{
			buttonUp(but1);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut1);
			list.Add(deltaLetGoBut1);
			list.Add(1);
			data.Add(list);
			deltaLetGoBut1 = 0f;
		}
		//Button 2
		if(Input.GetKeyUp(KeyCode.X))
		{
			buttonUp(but2);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut2);
			list.Add(deltaLetGoBut2);
			list.Add(2);
			data.Add(list);
			deltaLetGoBut2 = 0f;
		}
		//Button 3
		if(Input.GetKeyUp(KeyCode.C))
		{
			buttonUp(but3);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut3);
			list.Add(deltaLetGoBut3);
			list.Add(3);
			data.Add(list);
			deltaLetGoBut3 = 0f;
		}
		//Button 4
		if(Input.GetKeyUp(KeyCode.B))
		{
			buttonUp(but4);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut4);
			list.Add(deltaLetGoBut4);
			list.Add(4);
			data.Add(list);
			deltaLetGoBut4 = 0f;
		}
		//Button 5
		if(Input.GetKeyUp(KeyCode.N))
		{
			buttonUp(but5);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut5);
			list.Add(deltaLetGoBut5);
			list.Add(5);
			data.Add(list);
			deltaLetGoBut5 = 0f;
		}
		//Button 6
		if(Input.GetKeyUp(KeyCode.M))
		{
			buttonUp(but6);
			System.Collections.ArrayList list = new System.Collections.ArrayList();
			list.Add(timePressBut6);
			list.Add(deltaLetGoBut6);
			list.Add(6);
			data.Add(list);
			deltaLetGoBut6 = 0f;
		}
		// Stopping the music ends state 1 on the next frame.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			PlayMusic.playMusic.stop();
		}
	}

	void buttonDown(Transform button)
	{
		button.localScale = new Vector3 (0.9f, 0.9f, 0.9f);
		button.GetComponent<Image>().color = Color.red;
	}

	void buttonUp(Transform button)
	{
		button.localScale = Vector3.one;
		button.GetComponent<Image>().color = Color.white;
	}
}
