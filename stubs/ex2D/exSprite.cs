// Stand-in for the ex2D sprite plug-in's exAtlas and exSprite: an atlas is a list of sprite names,
// a sprite shows one of them by index; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class exAtlas
{
	public readonly List<string> names;
	public exAtlas(params string[] names) { this.names = new List<string>(names); }
	/// <summary>The sprite's index, or -1 when the atlas lacks it.</summary>
	public int GetIndexByName(string name) { return names.IndexOf(name); }
}

public class exSprite : MonoBehaviour
{
	public exAtlas atlas;
	public int index = -1;
	public float width;
	public bool customSize;

	public void SetSprite(exAtlas atlas, int index, bool useTextureOffset)
	{
		this.atlas = atlas;
		this.index = index;
	}

	/// <summary>The name of the sprite shown, or "" when none is.</summary>
	public string spriteName { get { return atlas != null && index >= 0 && index < atlas.names.Count ? atlas.names[index] : ""; } }
}
