/*
 * Shows the combo meter. Whenever percentage changes, it redraws the fill and arrow, picks a
 * multiplier from 1 to 4 and shows the matching badges.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComboBarControl : MonoBehaviour
{
	public static ComboBarControl comboBarControl;

	public float percentage;
	public Image fill;
	public Transform arrow;
	public float minHeight;
	public float maxHeight;
	public Animator x2;
	public Animator x3;
	public Animator x4;
	public int multiplier = 1;
	private int previousMultiplier = -1;
	/// <summary>
	/// Starting at -1 forces a redraw on the first Update for any percentage of 0 or more.
	/// </summary>
	private float previousPercentage = -1;

	// Use this for initialization
	void Start ()
	{
		comboBarControl = this;
	}
	
	// Update is called once per frame
	void Update ()
	{
		if (previousPercentage != percentage) {
			previousPercentage = percentage;
			change ();

			x2.gameObject.SetActive (false);
			x3.gameObject.SetActive (false);
			x4.gameObject.SetActive (false);
			// For example, 0.5 gives multiplier 2 with only x2 shown, and anything above 0.999
			// gives 4.
			if (percentage <= .333f) {
				multiplier = 1;
			} else if (percentage <= .666f) {
				multiplier = 2;
				x2.gameObject.SetActive (true);
			} else if (percentage <= .999f) {
				multiplier = 3;
				x2.gameObject.SetActive (true);
				x3.gameObject.SetActive (true);
			} else {
				multiplier = 4;
				x2.gameObject.SetActive (true);
				x3.gameObject.SetActive (true);
				x4.gameObject.SetActive (true);
			}

			if (previousMultiplier != multiplier) {
				previousMultiplier = multiplier;
				// The notification fires once each time the multiplier becomes 4, not on every
				// frame it stays there.
				if (multiplier == 4) {
					LevelControl.levelControl.spawnNotification ("Full Combo!");
				}
			}
		}
	}

	void change ()
	{
		fill.fillAmount = percentage;
		// With minHeight 0, maxHeight 200 and percentage 0.5, the arrow sits at 100 - 50 = 50.
		arrow.localPosition = new Vector3 (arrow.localPosition.x, Mathf.Lerp (minHeight, maxHeight, percentage) - 50, 0);
	}
}
