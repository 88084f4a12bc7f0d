/*
 * Holds shared game state such as the selected character, difficulty and saved stars, and switches
 * the screen between menus and play. startGame shows either the play UI or the choreography watch
 * view, depending on LevelControl.levelControl.custom, before restarting the level. stopGame and
 * pauseGame tear down or pause play and may show an ad.
 */
using UnityEngine;

public class GameControl : MonoBehaviour {
	public static GameControl gameControl;
	public PlayAnimation transitionAnim;
	public int currentCharacter;
	public int currentAnimation;
	public int pointStrength;
	public Transform explosionPrefab;
	public Transform wavePrefab;
	public int difficulty = 0;
	public int stars;
	public int Tab1 = 1;
	public int Tab2 = 14;
	public int Tab3 = 23;
	public int Tab4 = 4;
	public int Tab5 = 20;
	public int Tab6 = 22;
	/// <summary>
	/// Six icons that GameUIControl.setTabs copies onto its six tabs.
	/// </summary>
	public Texture[] moveIcons=new Texture[6];

	// Use this for initialization
		void OnEnable(){
				gameControl = this;
		// PlayerPrefs.GetInt returns 0 when no stars were saved.
		gameControl.stars = PlayerPrefs.GetInt("stars");
		PlayMusic.playMusic.ChangeSong(0,true);
		}
	
	
	void Update () {

		}

		public void gameOver () {

		}
		
		public void transition()
		{
			transitionAnim.play("Transition 2",0f);
		}
		
		public void startGame()
		{
			PlayMusic.playMusic.stop();
	

			if (!LevelControl.levelControl.custom) {
				GameUIControl.gameUIControl.render(true);
				UIDJBoardControl.uIDJBoardControl.render(true);
			} else {
				ChoreoWatchControl.choreoWatchControl.render(true);
			}
			RemoveGarbage.removeGarbage();
			LevelControl.levelControl.Restart();
			EnvironmentControl.environmentControl.render(true);
		}
		
		public void stopGame () {
			GameUIControl.gameUIControl.render(false);
			UIDJBoardControl.uIDJBoardControl.render(false);
			RemoveGarbage.removeGarbage();
			LevelControl.levelControl.Stop();
			EnvironmentControl.environmentControl.render(false);
			PlayMusic.playMusic.ChangeSong(0,true);
			ChoreoWatchControl.choreoWatchControl.render(false);//Force Choreo UI hide
			// Random.Range with int bounds excludes the upper bound, so this shows an ad on about
			// half of stops.
			if(Random.Range(0,2)==0){AdsControl.Instance.showAds ();}
		}
		public void pauseGame () {
			LevelControl.levelControl.Pause();
			RemoveGarbage.removeGarbage();
			if(Random.Range(0,2)==0){AdsControl.Instance.showAds ();}
		}
		public void resumeGame () {
			LevelControl.levelControl.Resume ();
			RemoveGarbage.removeGarbage();
		}
		
}
