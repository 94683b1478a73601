// Stand-in for EZGUI's SpriteBase: a sprite's size and hidden flag.
using UnityEngine;

public class SpriteBase : MonoBehaviour
{
	public float width;
	public float height;
	protected bool m_hidden;

	public void SetSize(float w, float h)
	{
		width = w;
		height = h;
	}

	public void Hide(bool tf)
	{
		m_hidden = tf;
	}

	public bool IsHidden()
	{
		return m_hidden;
	}
}
