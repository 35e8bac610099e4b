/*
 * Holds a tile's texture and color; two models are equal when both match, and hash accordingly.
 */
using UnityEngine;

public class Game2ItemModel
{
	public Texture texture;
	public Color color;

	public override int GetHashCode()
	{
		return color.GetHashCode() + texture.GetHashCode();
	}
	public override bool Equals(object other)
	{
		Game2ItemModel a = (Game2ItemModel)other;
		return color.Equals(a.color) && texture.Equals(a.texture);
	}
}
