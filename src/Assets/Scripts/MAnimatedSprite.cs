/*
 * Plays a run of sprite frames on this object's SpriteRenderer. play stores the range and shows
 * the first frame at once. Each Update then picks the frame from the elapsed time until it passes
 * to, optionally shows from again, and calls the callback once.
 */
using System;
using UnityEngine;

public class MAnimatedSprite : MonoBehaviour
{
	public Sprite[] frames;
	public float fps = 12;

	private bool playing;
	private int from;
	private int to;
	private bool rewind;
	private Action<MAnimatedSprite> callback;
	private float time;

	// show the frames from..to at fps, back to from when rewind, then call the callback once
	public void play(int from, int to, bool rewind, Action<MAnimatedSprite> callback)
	{
		this.from = from;
		this.to = to;
		this.rewind = rewind;
		this.callback = callback;
		time = 0;
		playing = true;
		show(from);
	}

	void Update()
	{
		if(!playing) return;
		time += Time.deltaTime;
		// Elapsed time uses the scaled deltaTime, so a timeScale of 0 freezes the animation; with
		// fps 12 and from 2, 0.25 s gives frame 2 + 3 = 5.
		int frame = from + (int)(time * fps);
		if(frame <= to)
		{
			show(frame);
			return;
		}
		// Cleared before the callback, so a callback that calls play starts a new run that is not
		// cancelled here.
		playing = false;
		if(rewind) show(from);
		if(callback != null) callback(this);
	}

	private void show(int frame)
	{
		GetComponent<SpriteRenderer>().sprite = frames[frame];
	}
}
