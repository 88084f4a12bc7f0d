/*
 * Gameplay HUD panel; every render call toggles its children and then reloads its six tab images
 * from GameControl.gameControl.moveIcons.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameUIControl : MonoBehaviour {

	public static GameUIControl gameUIControl;
	public RawImage tab1;
	public RawImage tab2;
	public RawImage tab3;
	public RawImage tab4;
	public RawImage tab5;
	public RawImage tab6;


	// Use this for initialization
	void Start () {
		gameUIControl = this;
		render(false);
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	public void render (bool ans)
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
		setTabs ();
	}

	public void setTabs(){
		// moveIcons must hold at least six textures; index 0 goes to tab1 and index 5 to tab6.
		tab1.texture = GameControl.gameControl.moveIcons [0];
		tab2.texture = GameControl.gameControl.moveIcons [1];
		tab3.texture = GameControl.gameControl.moveIcons [2];
		tab4.texture = GameControl.gameControl.moveIcons [3];
		tab5.texture = GameControl.gameControl.moveIcons [4];
		tab6.texture = GameControl.gameControl.moveIcons [5];
	}
}
