/*
 * Base for a level's script. At Start it indexes every sprite and sound under its root, inactive
 * ones included, by object name, so subclasses fetch them by name. Escape calls the overridable
 * OnBackClick, and distribToLayer turns z depths into sorting orders.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class MScene : MonoBehaviour
{
	private Dictionary<string, MSprite> sprites = new Dictionary<string, MSprite>();
	private Dictionary<string, MSound> sounds = new Dictionary<string, MSound>();

	void Start()
	{
		InitGui();
	}

	void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			OnBackClick();
		}
	}

	// gather the level's sprites, buttons and sounds by name
	protected virtual void InitGui()
	{
		foreach(MSprite sprite in transform.root.GetComponentsInChildren<MSprite>(true))
		{
			// A later object with the same name replaces an earlier one.
			sprites[sprite.gameObject.name] = sprite;
		}
		foreach(MSound sound in transform.root.GetComponentsInChildren<MSound>(true))
		{
			sounds[sound.gameObject.name] = sound;
		}
	}

	protected MSprite getSprite(string name)
	{
		return sprites[name];
	}

	protected MButton getButton(string name)
	{
		// A missing name throws KeyNotFoundException, and a plain sprite throws
		// InvalidCastException.
		return (MButton)sprites[name];
	}

	protected MSound getSound(string name)
	{
		return sounds[name];
	}

	// the farthest behind is drawn first
	protected void distribToLayer()
	{
		SpriteRenderer[] renderers = transform.root.GetComponentsInChildren<SpriteRenderer>(true);
		// Depths 9, 7, 7, 5 give orders 0, 1, 1, 2, so equal z share an order.
		List<float> depths = renderers.Select(r => r.transform.position.z).Distinct().OrderByDescending(z => z).ToList();
		foreach(SpriteRenderer renderer in renderers)
		{
			renderer.sortingOrder = depths.IndexOf(renderer.transform.position.z);
		}
	}

	protected virtual void OnBackClick()
	{
	}
}
