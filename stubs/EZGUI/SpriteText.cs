// Stand-in for EZGUI's SpriteText: the text, colour and character size of a label.
using UnityEngine;

public class SpriteText : MonoBehaviour
{
	public string text = "";
	public Color color = Color.white;
	public float characterSize = 1f;

	public string Text
	{
		get { return text; }
		set { text = value; }
	}

	public Color Color
	{
		get { return color; }
	}

	public void SetColor(Color c)
	{
		color = c;
	}

	public void SetCharacterSize(float size)
	{
		characterSize = size;
	}

	public float TotalWidth
	{
		get
		{
			int longest = 0;
			foreach (string line in text.Split('\n'))
				longest = System.Math.Max(longest, line.Length);
			return longest * characterSize * 0.5f;
		}
	}

	public float BaseHeight
	{
		get { return characterSize; }
	}
}
