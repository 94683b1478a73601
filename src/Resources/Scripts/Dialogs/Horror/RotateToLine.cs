/*
 * Turns this object about z to match the line's heading.
 */
using UnityEngine;

public class RotateToLine : MonoBehaviour
{
	public void Rotate(Line line)
	{
		base.transform.rotation = Quaternion.Euler(0f, 0f, line.GetAngle() * Mathf.Rad2Deg);
	}
}
