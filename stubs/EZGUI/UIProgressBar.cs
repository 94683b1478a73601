// Stand-in for EZGUI's UIProgressBar: keeps its value (0..1).
using UnityEngine;

public class UIProgressBar : SpriteBase
{
	protected float m_value;

	public float Value
	{
		get { return m_value; }
		set { m_value = Mathf.Clamp01(value); }
	}
}
