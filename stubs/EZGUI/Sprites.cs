// Small working replacement of the EZ GUI asset: the sprites (SpriteRoot, PackedSprite, SpriteText).
using System;
using UnityEngine;

// What every EZ GUI sprite and control shows: hidden or shown, tint and size.
public class SpriteRoot : MonoBehaviour
{
	public Color color = new Color(1f, 1f, 1f, 1f);
	public float width;
	public float height;
	bool hidden;

	public void Hide(bool tf)
	{
		hidden = tf;
	}

	public bool IsHidden()
	{
		return hidden;
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}
}

// A sprite with numbered animations; it remembers which one it plays.
public class PackedSprite : SpriteRoot
{
	public string[] animations = new string[0];	// animation names by index, for DoAnim
	public bool animating;
	int curAnim;

	public int CurAnimIndex
	{
		get { return curAnim; }
	}

	public void PlayAnim(int index)
	{
		curAnim = index;
		animating = true;
	}

	// Plays the animation of that name; a name the sprite lacks changes nothing.
	public void DoAnim(string name)
	{
		int index = Array.IndexOf(animations, name);
		if (index >= 0)
			PlayAnim(index);
	}

	public void StopAnim()
	{
		animating = false;
	}
}

public class SpriteText : SpriteRoot
{
	public string text = "";

	public string Text
	{
		get { return text; }
		set { text = value; }
	}
}
