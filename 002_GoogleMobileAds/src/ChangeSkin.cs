/*
 * Shows a song as locked or unlocked depending on whether a PlayerPrefs key built from its song
 * name exists; unlock spends stars and creates that key.
 */
using UnityEngine;
using UnityEngine.UI;
public class ChangeSkin : MonoBehaviour {
	public int index;
	public bool locked = true;
	public int cost = 4;
	public void Start () {
		if (PlayerPrefs.HasKey ("Choreography:" + this.GetComponent <BeginSongRecord> ().level.song.name)) {
			transform.GetChild (1).gameObject.SetActive (false);
			transform.GetChild (0).gameObject.SetActive (true);
			locked = false;
		} else {
			transform.GetChild (1).gameObject.SetActive (true);
			transform.GetChild (0).gameObject.SetActive (false);
		}
	}
	public void unlock () {
		if (GameControl.gameControl.stars >= cost) {
			locked = false;
			// Stars are saved first and then read back into GameControl; example: 10 stars at cost
			// 4 leaves 6.
			PlayerPrefs.SetInt ("stars", GameControl.gameControl.stars - cost);
			GameControl.gameControl.stars = PlayerPrefs.GetInt ("stars");
			// Start checks only whether this key exists, not its value.
			PlayerPrefs.SetString ("Choreography:" + this.GetComponent <BeginSongRecord> ().level.song.name, string.Empty);
			transform.GetChild (0).gameObject.SetActive (true);
			transform.GetChild (1).gameObject.SetActive (false);
			MessageBox.messageBox.showMessage ("Song Purchased!", "Congratulations, you can now use this track for your custom choreographies!");
		} else {
			MessageBox.messageBox.showMessage ("Not Enough Stars!", "Play more songs to get more stars!");
		}
	}
}
