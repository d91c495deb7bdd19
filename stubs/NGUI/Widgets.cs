// Stand-in for the NGUI plug-in: the widgets (UIWidget and its UILabel, UISprite and UITexture)
// and the sprite atlas. Nothing is drawn: a widget keeps its colour, text, sprite or texture.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public Color color = Color.white;

	/// <summary>The widget's size in units of its scale (its scale is its size in pixels).</summary>
	public Vector2 relativeSize = Vector2.one;

	/// <summary>The top-left corner's offset from the pivot, as a fraction of the size: (-0.5, 0.5) for the centre.</summary>
	public Vector2 pivotOffset = new Vector2(-0.5f, 0.5f);

	public Transform cachedTransform { get { return transform; } }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UISprite : UIWidget
{
	public UIAtlas atlas;
	public string spriteName;

	/// <summary>Scales the sprite to its size in the atlas; unchanged when the atlas lacks it.</summary>
	public void MakePixelPerfect()
	{
		if (atlas == null) return;
		UIAtlas.Sprite sprite = atlas.GetSprite(spriteName);
		if (sprite == null) return;
		cachedTransform.localScale = new Vector3(sprite.width, sprite.height, 1f);
	}
}

public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>An asset naming its sprites and their sizes in pixels.</summary>
public class UIAtlas : MonoBehaviour
{
	[Serializable]
	public class Sprite
	{
		public string name;
		public int width;
		public int height;
	}

	public List<Sprite> spriteList = new List<Sprite>();

	public Sprite GetSprite(string spriteName)
	{
		return spriteList.Find(s => s.name == spriteName);
	}
}
