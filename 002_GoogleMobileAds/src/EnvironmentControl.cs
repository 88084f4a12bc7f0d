using UnityEngine;

/// <summary>
/// Backdrop whose children every screen turns on or off. It starts visible.
/// </summary>
public class EnvironmentControl : MonoBehaviour {
	
	public static EnvironmentControl environmentControl;
	// Use this for initialization
	void Start () {
		environmentControl = this;
		render (true);
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void render (bool ans)
	{
		foreach (Transform child in transform) {
			child.gameObject.SetActive (ans);
		}
	}
}
