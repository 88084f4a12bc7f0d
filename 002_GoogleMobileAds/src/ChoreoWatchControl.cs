using UnityEngine;

/// <summary>
/// Screen shown while a player-made routine plays. rendering records whether it is shown.
/// </summary>
public class ChoreoWatchControl : MonoBehaviour
{

	public static ChoreoWatchControl choreoWatchControl;
	public bool renderOnStart = false;
	public bool rendering = false;
	
	// Use this for initialization
	void Start ()
	{
		choreoWatchControl = this;
		render (renderOnStart);
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	public void render (bool ans)
	{
		rendering = ans;
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
	}
}
