using UnityEngine;
public class CameraShake : MonoBehaviour {
	private Vector3 startPosition;
	public float amplitude = 1f, speed = 1f, duration = 0.5f;
	public AnimationCurve roloff = new AnimationCurve (new Keyframe (0, 1), new Keyframe (1, 0));
	bool working;
	float endTs;
	float dt;
	public static CameraShake cameraShake;
	void Start () {
		cameraShake = this;
		startPosition = transform.localPosition;
		working = false;
	}
	public void StartShake () {
		endTs = Time.time + duration;
		dt = duration;
		working = true;
	}
	void LateUpdate () {
		if (working) {
			// PerlinNoise is about 0..1 and is mapped to roughly -1..1 on each axis, sampled along
			// different axes so x and y differ.
			var t = new Vector3 (Mathf.PerlinNoise (Time.time * speed, 0) * 2 - 1, Mathf.PerlinNoise (0, Time.time * speed) * 2 - 1, 0);
			// The curve input is the elapsed fraction, 0 at the start to 1 at the end, so with the
			// default curve the shake fades out.
			transform.localPosition = startPosition + amplitude * t * roloff.Evaluate (1 - (endTs - Time.time) / dt);
			if (endTs - Time.time < 0f) {
				working = false;
				transform.localPosition = startPosition;
			}
		}
	}
}
