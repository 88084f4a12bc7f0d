/*
 * Each mode button stores 0, 1 or 2 in GameControl.gameControl.difficulty, hides this menu and the
 * environment, and opens character select. back returns to the main menu with the environment
 * shown.
 */
using UnityEngine;

public class DifficultyMenuControl : MonoBehaviour {

	public static DifficultyMenuControl difficultyMenuControl;
	
	void Start () {
		difficultyMenuControl = this;
		render(false);
	}
	
	void Update () {
		
	}
	
	public void render(bool ans){

				foreach (Transform child in transform) {
						child.gameObject.SetActive (ans);
				}
		}
		
	public void easyMode () {
		// 0 is easy, 1 is medium and 2 is hard, matching the cases in Level.setDifficulty.
		GameControl.gameControl.difficulty = 0;
		render(false);
		CharacterSelectControl.characterSelectControl.render(true);
		EnvironmentControl.environmentControl.render(false);
	}

	public void mediumMode () {
		GameControl.gameControl.difficulty = 1;
		render(false);
		CharacterSelectControl.characterSelectControl.render(true);
		EnvironmentControl.environmentControl.render(false);
	}
	
	public void hardMode () {	
		GameControl.gameControl.difficulty = 2;
		render(false);
		CharacterSelectControl.characterSelectControl.render(true);
		EnvironmentControl.environmentControl.render(false);
	}
	
	public void back () {
		MainMenuControl.mainMenuControl.render(true);
		EnvironmentControl.environmentControl.render(true);
		render(false);
	}
}
