using UnityEngine;

public class Game2ItemModel
{
	public Texture sprite;
	public Color color;

	public override int GetHashCode()
	{
		// Matches Equals: same color and texture give the same hash.
		return color.GetHashCode() + sprite.GetHashCode();
	}
	public override bool Equals(object other)
	{
		Game2ItemModel a = (Game2ItemModel)other;
		// The cast throws if other is not a Game2ItemModel.
		return color.Equals(a.color) && sprite.Equals(a.sprite);
	}
}
