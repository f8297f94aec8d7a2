/*
 * A sprite that forwards mouse press and click-release to optional handlers.
 */
using System;

public class MButton : MSprite
{
	public Action<MButton> onDown;
	public Action<MButton> onClick;

	void OnMouseDown()
	{
		if(onDown != null) onDown(this);
	}

	void OnMouseUpAsButton()
	{
		if(onClick != null) onClick(this);
	}
}
