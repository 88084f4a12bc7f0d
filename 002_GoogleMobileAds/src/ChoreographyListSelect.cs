/*
 * Lists the player's saved custom choreographies. render(true) rebuilds the list: it clears
 * songList and reads the saved table from the customSongs PlayerPrefs string. It then puts the
 * create button in the top slot and one tab per saved entry below it. loadCustomSong fills each
 * tab's Level from its entry, and stored scores fill its SongControl.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ChoreographyListSelect : MonoBehaviour
{
	
	public static ChoreographyListSelect choreographyListSelect;
	public bool renderOnStart = false;
	public Transform createSong;
	public Transform customSong;
	public Transform songList;
	public float tabHeight;
	
	void Start ()
	{
		choreographyListSelect = this;
		render (renderOnStart);
	}
	
	void Update ()
	{}

	void spawnSongs ()
	{
		foreach (Transform child in songList) {
			Destroy (child.gameObject);
		}

		// Starts at 1 because slot 0 holds the create button.
		int progress = 1;
		Hashtable customSongDatas = EVDARIA.pickle.loads (PlayerPrefs.GetString ("customSongs"));
		float width = customSong.GetComponent<RectTransform> ().sizeDelta.x;
		// One extra tab height leaves room for the create button; with 3 saved songs and tabHeight
		// 100, the list is 400 high.
		int height = Mathf.RoundToInt ((customSongDatas.Count+1) * tabHeight);
		songList.GetComponent<RectTransform> ().sizeDelta = new Vector2 (songList.GetComponent<RectTransform> ().sizeDelta.x, height);
		songList.localPosition = Vector3.zero;
		createAddButton (width);
		foreach (string key in customSongDatas.Keys) {
			Transform customSongInstance = Instantiate (customSong);
			customSongInstance.SetParent (songList);
			// Tabs are centred half a tab below their slot top; with tabHeight 100, the first song
			// (progress 1) sits at -150 and the next at -250.
			customSongInstance.localPosition = new Vector3 (0, -(progress) * (tabHeight) - (tabHeight / 2), 0);
			customSongInstance.localScale = Vector3.one;

			loadCustomSong (key, customSongInstance.GetComponent<Level> (), customSongDatas);

			Text title = (Text)customSongInstance.GetChild (0).GetChild (0).GetComponent (typeof(Text));
			title.text = key;
			SongControl songControl = (SongControl)customSongInstance.GetComponent (typeof(SongControl));

			ArrayList values = __Init__.init.readScore (key, 0);

			// Songs with no stored score show zero stars, zero percentage and zero score.
			if (values == null) {
				ArrayList newValues = new ArrayList ();
				newValues.Add (0);
				newValues.Add (0);
				newValues.Add (0);
				values = newValues;
			}
			
			songControl.stars = (int)values [0];
			songControl.percentage = (int)values [1];
			songControl.score = (int)values [2];
			
			songControl.setCredentials ();
		
			RectTransform rectTransform = (RectTransform)customSongInstance.GetComponent (typeof(RectTransform));
			rectTransform.sizeDelta = new Vector2 (width, tabHeight);
			progress += 1;
		}
	}

	public void createAddButton (float parentWidth)
	{
		Transform createSongInstance = Instantiate (createSong);
		createSongInstance.SetParent (songList);
		createSongInstance.localPosition = new Vector3 (0, (0) * (tabHeight) - (tabHeight / 2), 0);
		createSongInstance.localScale = Vector3.one;
		
		RectTransform rectTransform = (RectTransform)createSongInstance.GetComponent (typeof(RectTransform));
		rectTransform.sizeDelta = new Vector2 (parentWidth, tabHeight);
	}

	public void loadCustomSong (string customSongName, Level level, Hashtable data)
	{
		// Each entry is an ArrayList holding the song name, the button presses as int[] and the
		// timings as float[], in that order; these casts throw on any other shape.
		string songName = (string)(data [customSongName] as ArrayList) [0];
		int[] buttonPresses = (int[])(data [customSongName] as ArrayList) [1];
		float[] buttonTimings = (float[])(data [customSongName] as ArrayList) [2];
		level.song = __Init__.init.retrieveSongByName (songName);
		level.button = buttonPresses;
		// Every difficulty gets the same arrays, so setDifficulty yields the same chart whichever
		// difficulty is chosen.
		level.easyButton = buttonPresses;
		level.mediumButton = buttonPresses;
		level.hardButton = buttonPresses;
		level.noteTimes = buttonTimings;
		level.easyNoteTimes = buttonTimings;
		level.mediumNoteTimes = buttonTimings;
		level.hardNoteTimes = buttonTimings;
		level.artist = SystemInfo.deviceName;
		level.songName = customSongName;
		level.noteLength = buttonTimings;
		
		level.easyNoteLength = buttonTimings;
		level.mediumNoteLength = buttonTimings;
		level.hardNoteLength = buttonTimings;
		
		level.songOffset = 0;
	}


	public void render (bool ans)
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
		// The list is rebuilt only when showing, so hiding leaves the existing tabs in place.
		if (ans) {
			spawnSongs ();
		}
	}

	public void back ()
	{
		render (false);
		MainMenuControl.mainMenuControl.render (true);
		EnvironmentControl.environmentControl.render (false);
	}
}
