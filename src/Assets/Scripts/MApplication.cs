/*
 * The Awake of an MApplication publishes it as the static instance, which carries a profile
 * recording stars per level.
 */
using System.Collections.Generic;
using UnityEngine;

public class MApplication : MonoBehaviour
{
	public static MApplication instance;
	public MProfile profile = new MProfile();
	public int currentLevel;

	void Awake()
	{
		instance = this;
	}
}

public class MProfile
{
	public int maxLevels;
	private Dictionary<int, int> stars = new Dictionary<int, int>();

	public void setStars(int level, int stars)
	{
		// Setting a level again overwrites its count.
		this.stars[level] = stars;
	}
}
