/*
 * Lists the built-in levels from __Init__.init.levels as tabs the player picks a song from to
 * record a new choreography. Each render(true) destroys the old tabs and sizes songList to one
 * tabHeight per level. It then gives each tab its Level through BeginSongRecord, along with the
 * title and artist text.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChoreographySongSelect : MonoBehaviour
{
	
	public static ChoreographySongSelect choreographySongSelect;
	public int currentProgress;
	public bool renderOnStart = false;
	public Transform songPrefab;
	public Transform songList;
	public float tabHeight;
	
	void Start ()
	{
		choreographySongSelect = this;
		render (renderOnStart);
	}
	
	void Update ()
	{}

	void spawnSongs ()
	{
		foreach (Transform child in songList) {
			Destroy (child.gameObject);
		}
		// Index of the last level; with 10 levels this is 9.
		currentProgress = __Init__.init.levels.Length - 1;
		int progress = 0;
		float width = songPrefab.GetComponent<RectTransform> ().sizeDelta.x;
		int height = Mathf.RoundToInt (__Init__.init.levels.Length * tabHeight);
		songList.GetComponent<RectTransform> ().sizeDelta = new Vector2 (songList.GetComponent<RectTransform> ().sizeDelta.x, height);
		songList.localPosition = Vector3.zero;
		foreach (Level level in __Init__.init.levels) {
			Transform songInstance = Instantiate (songPrefab);
			songInstance.SetParent (songList);
			// The first tab is centred at -tabHeight/2, and each next one sits a full tabHeight
			// lower.
			songInstance.localPosition = new Vector3 (0, -(progress) * (tabHeight) - (tabHeight / 2), 0);
			songInstance.localScale = Vector3.one;
			songInstance.GetComponent<BeginSongRecord> ().level = level;
			
			Text title = (Text)songInstance.GetChild (0).GetChild (0).GetComponent (typeof(Text));
			title.text = level.songName;
			Text artist = (Text)songInstance.GetChild (0).GetChild (1).GetComponent (typeof(Text));
			artist.text = level.artist;
			
			// The second child group holds the artist at index 0 and the title at index 1, the
			// reverse of the first group.
			Text title2 = (Text)songInstance.GetChild (1).GetChild (1).GetComponent (typeof(Text));
			title2.text = level.songName;
			Text artist2 = (Text)songInstance.GetChild (1).GetChild (0).GetComponent (typeof(Text));
			artist2.text = level.artist;
			
			RectTransform rectTransform = (RectTransform)songInstance.GetComponent (typeof(RectTransform));
			rectTransform.sizeDelta = new Vector2 (width, tabHeight);
			progress += 1;
		}
	}

	public void render (bool ans)
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
		if (ans) {
			spawnSongs ();
		}
	}

	public void back ()
	{
		// Returns to the custom choreography list with the environment hidden.
		render (false);
		ChoreographyListSelect.choreographyListSelect.render (true);
		EnvironmentControl.environmentControl.render (false);
	}
}
