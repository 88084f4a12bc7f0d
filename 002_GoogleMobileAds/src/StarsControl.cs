/*
 * Each frame reads the combo multiplier and, only when it changes, plays a sound and the particles
 * at value 4, or stops the particles otherwise.
 */
using UnityEngine;

public class StarsControl : MonoBehaviour {

	public ParticleSystem ps;

	private int stars;
	/// <summary>
	/// Starting at -1 makes the first Update act on the multiplier, unless it is also -1.
	/// </summary>
	private int previousStars = -1;

	void Start () {
		ps = GetComponent<ParticleSystem> ();
	}

	void Update () {
		stars = ComboBarControl.comboBarControl.multiplier;

		if (previousStars != stars) {
			previousStars = stars;

			if (stars == 4) {
				//max stars level, play sfx and particle system
				PlaySFX.playSFX.PlayAudioClip(LevelControl.levelControl.reached4SFX, false, transform, false);
				ps.Play ();
			} else {
				ps.Stop ();
			}
		}
	}
}
