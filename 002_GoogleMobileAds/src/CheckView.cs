/*
 * Each frame, activates only the children closer to the parent than half the screen height, which
 * is 540 on a 1080-pixel-high screen.
 */
using UnityEngine;

public class CheckView : MonoBehaviour
{

	// Update is called once per frame
	void Update ()
	{
		foreach (Transform child in transform) {
			if (Vector3.Distance (child.position, transform.parent.position) < Screen.height * 0.5f) {
				child.gameObject.SetActive (true);
			} else {
				child.gameObject.SetActive (false);
			}
		}
	}
}
