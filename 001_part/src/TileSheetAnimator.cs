/*
 * Steps this object's material texture offset through an x by y grid of cells, advancing one cell
 * whenever the accumulated frame time reaches tickrate divided by speed. Start may first pick a
 * random cell.
 */
using System;
using UnityEngine;

[Serializable()]
public partial class TileSheetAnimator : MonoBehaviour {
	public int x;
	public int y;
	public float tickrate;
	public float speed;
	public bool randomFrame;
	public int maxFrames;
	private int frame_x;
	private int frame_y;
	private int frame;
	private float delay;
	public TileSheetAnimator() {
		x = 1;
		y = 1;
		tickrate = 0.04f;
		speed = 1;
	}
	public virtual void Start() {
		if (randomFrame) {
			frame_x = UnityEngine.Random.Range(0, x);
			frame_y = UnityEngine.Random.Range(0, y);
			frame = frame_x + (x * frame_y) + 1;
		}
	}
	public virtual void Update() {
		delay += UnityEngine.Time.deltaTime;
		// With tickrate 0.04 and speed 2, a tick fires once 0.02 seconds accumulate. Any time
		// beyond that is dropped.
		if (!(delay < tickrate / speed)) {
			delay = 0;
			this.Tick();
		}
	}
	public virtual void Tick() {
		float w = 1.0F / x;
		float h = 1.0F / y;
		if (frame_x == x - 1) {
			frame_x = -1;
			frame_y++;
		}
		if (frame_y == y) {
			frame_y = 0;
			frame_x = -1;
		}
		// With maxFrames 0, every tick restarts at the first cell.
		if (frame >= maxFrames) {
			frame_y = 0;
			frame_x = -1;
			frame = 0;
		}
		frame_x++;
		float newY = 1.0F - (frame_y * h);
		if (newY == 1.0f) newY = 0;
		GetComponent<Renderer>().material.mainTextureOffset = new Vector2(frame_x * w, newY);
		frame++;
	}
}
