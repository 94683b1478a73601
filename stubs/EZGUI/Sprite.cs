// Stand-in for EZGUI's Sprite (not UnityEngine.Sprite): a sprite set up from pixel coordinates.
using UnityEngine;

public class Sprite : SpriteBase
{
	public static Sprite Create(string name, Vector3 start)
	{
		GameObject go = new GameObject(name);
		go.transform.position = start;
		return go.AddComponent<Sprite>();
	}

	public void Setup(float w, float h, Vector2 lowerleftPixel, Vector2 pixeldimensions)
	{
		SetSize(w, h);
	}

	public void Setup(float w, float h, Vector2 lowerleftPixel, Vector2 pixeldimensions, Material material)
	{
		SetSize(w, h);
	}
}
