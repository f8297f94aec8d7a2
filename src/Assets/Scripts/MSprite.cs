/*
 * Exposes the sprite's opacity as alpha; because Color is a struct, the setter must copy, change
 * and reassign it.
 */
using UnityEngine;

public class MSprite : MonoBehaviour
{
	public float alpha
	{
		get { return GetComponent<SpriteRenderer>().color.a; }
		set
		{
			SpriteRenderer spriteRenderer = GetComponent<SpriteRenderer>();
			Color color = spriteRenderer.color;
			color.a = value;
			spriteRenderer.color = color;
		}
	}
}
