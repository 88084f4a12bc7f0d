/*
 * Drives the character picker panel. Start registers the static instance, hides the panel and
 * spawns the model for GameControl.gameControl.currentCharacter. The arrow buttons step that index
 * with wrap-around and respawn the model. mainMenu and levelSelect hide this panel and open the
 * next screen, and which screen opens depends on LevelControl.levelControl.custom.
 */
using UnityEngine;

public class CharacterSelectControl : MonoBehaviour
{

	public static CharacterSelectControl characterSelectControl;

	public Transform playerSlot;


	// Use this for initialization
	void Start ()
	{
		// Other panels reach render through this static field, so it must be set before they
		// navigate here.
		characterSelectControl = this;
		render (false);
		setCharacter ();
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void render (bool ans)
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
	}

	public void mainMenu ()
	{
		render (false);
		if (LevelControl.levelControl.custom) {
			ChoreographyListSelect.choreographyListSelect.render (true);
		} else {
			DifficultyMenuControl.difficultyMenuControl.render (true);
		}
		EnvironmentControl.environmentControl.render (false);
	}

	public void levelSelect ()
	{
		render (false);
		if (LevelControl.levelControl.custom) {
			PlayMusic.playMusic.stop ();
			RemoveGarbage.removeGarbage ();
			ChoreoWatchControl.choreoWatchControl.render (true);
			LevelControl.levelControl.Restart ();
			EnvironmentControl.environmentControl.render (true);
		} else {
			SongSelectControl.songSelectControl.render (true);
		}
		EnvironmentControl.environmentControl.render (true);
	}

	public void changeLeft ()
	{
		// Wraps below zero to the last character; with 4 characters, index 0 becomes 3.
		GameControl.gameControl.currentCharacter--;
		if (GameControl.gameControl.currentCharacter < 0) {
			GameControl.gameControl.currentCharacter = __Init__.init.characters.Length - 1;
		}
		setCharacter ();
	}

	public void changeRight ()
	{
		// Wraps past the end back to 0; with 4 characters, index 3 becomes 0.
		GameControl.gameControl.currentCharacter++;
		if (GameControl.gameControl.currentCharacter > __Init__.init.characters.Length - 1) {
			GameControl.gameControl.currentCharacter = 0;
		}
		setCharacter ();
	}

	public void selectCharacterNum (int num)
	{
		// num is used directly as the characters index, so it must lie between 0 and Length - 1.
		GameControl.gameControl.currentCharacter = num;
		setCharacter ();
	}

	public void setCharacter ()
	{
		if (playerSlot.childCount > 0) {
			Destroy (playerSlot.GetChild (0).gameObject);
		}
		Transform character = Instantiate (__Init__.init.characters [GameControl.gameControl.currentCharacter]);
		character.SetParent (playerSlot);
		character.localPosition = Vector3.zero;
		// The new model's AnimationControl becomes the player's first controller, and all three
		// controllers are then reset to the animation name at that controller's state index.
		PlayerControl.playerControl.animationControl = (AnimationControl)character.GetComponent (typeof(AnimationControl));
	
		PlayerControl.playerControl.animationControl.resetDance (PlayerControl.playerControl.animationControl2.animationNames [PlayerControl.playerControl.animationControl.state]);
		PlayerControl.playerControl.animationControl2.resetDance (PlayerControl.playerControl.animationControl2.animationNames [PlayerControl.playerControl.animationControl.state]);
		PlayerControl.playerControl.animationControl3.resetDance (PlayerControl.playerControl.animationControl2.animationNames [PlayerControl.playerControl.animationControl.state]);
	}
}
