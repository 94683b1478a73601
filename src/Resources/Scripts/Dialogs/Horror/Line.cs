/*
 * A closed polygon path that a monster walks vertex by vertex, in either direction. `points` is
 * the live path. `basePoints` is a copy taken in `Awake`, which `ModifyNextPoint` uses as the
 * anchor when it jitters the upcoming vertex. The orientation decides whether stepping goes up the
 * index (CW) or down it (CCW), wrapping at both ends. `GetNextIndex`, `GetAngle` and
 * `IncrementIndex` all follow the current orientation. A mover reads the current and next points,
 * advances with `IncrementIndex`, and turns to face `GetAngle`.
 */
using System;
using UnityEngine;

public class Line : MonoBehaviour
{
	public enum MovingOrientation
	{
		CCW,
		CW
	}

	public Vector3[] points;

	private int currentIndex;

	public Vector3 startPoint;

	public Vector3 endPoint;

	private Line.MovingOrientation mMovingOrientation = Line.MovingOrientation.CW;

	/// <summary>
	/// Unmodified copies of the vertices. Jitter is always applied to these, so offsets never pile
	/// up from one lap to the next.
	/// </summary>
	private Vector3[] basePoints;

	private float modRadius;

	private void ChangeOrientation()
	{
		if (this.mMovingOrientation == Line.MovingOrientation.CW)
		{
			this.mMovingOrientation = Line.MovingOrientation.CCW;
		}
		else
		{
			this.mMovingOrientation = Line.MovingOrientation.CW;
		}
	}

	/// <summary>
	/// Flips direction with probability 0.33 and reports whether a flip happened.
	/// </summary>
	public bool GenerateMovingOrientation()
	{
		if (UnityEngine.Random.value <= 0.33)
		{
			this.ChangeOrientation();
			return true;
		}
		return false;
	}

	private void Awake()
	{
		this.basePoints = new Vector3[this.points.Length];
		for (int i = 0; i < this.points.Length; i++)
		{
			this.basePoints[i] = new Vector3(this.points[i].x, this.points[i].y, this.points[i].z);
		}
		// Initial direction is a 50/50 pick from the shared generator.
		this.SetRandomOrientation();
	}

	public void SetRandomOrientation()
	{
		if (GS.rndGen.Next() % 2 == 0)
		{
			this.mMovingOrientation = Line.MovingOrientation.CW;
		}
		else
		{
			this.mMovingOrientation = Line.MovingOrientation.CCW;
		}
	}

	/// <summary>
	/// Returns the heading from the current vertex toward the next one in the travel direction, in
	/// radians within [0, 2π). Acos gives [0, π], and when the y component is negative the result
	/// becomes 2π − acos. For example, a direction of (0, −1) has cos 0 and sin −1, giving 2π − π/2
	/// = 3π/2. All four sign cases are covered, so the final return 0 is hit only when every
	/// comparison fails.
	/// </summary>
	public float GetAngle()
	{
		if (this.mMovingOrientation == Line.MovingOrientation.CW)
		{
			int nextIndex;
			if (currentIndex == this.points.Length - 1)
			{
				nextIndex = 0;
			}
			else
			{
				nextIndex = currentIndex + 1;
			}
			float dx = this.points[nextIndex].x - this.points[currentIndex].x;
			float dy = this.points[nextIndex].y - this.points[currentIndex].y;
			float magnitude = (this.points[nextIndex] - this.points[currentIndex]).magnitude;
			float cos = dx / magnitude;
			float sin = dy / magnitude;
			if (sin >= 0f && cos >= 0f)
			{
				return Mathf.Acos(cos);
			}
			if (sin >= 0f && cos < 0f)
			{
				return Mathf.Acos(cos);
			}
			if (sin < 0f && cos < 0f)
			{
				return -Mathf.Acos(cos) + 6.28318548f;
			}
			if (sin < 0f && cos >= 0f)
			{
				return -Mathf.Acos(cos) + 6.28318548f;
			}
		}
		else
		{
			int prevIndex;
			if (currentIndex == 0)
			{
				prevIndex = this.points.Length - 1;
			}
			else
			{
				prevIndex = currentIndex - 1;
			}
			float dx = this.points[prevIndex].x - this.points[currentIndex].x;
			float dy = this.points[prevIndex].y - this.points[currentIndex].y;
			float magnitude = (this.points[prevIndex] - this.points[currentIndex]).magnitude;
			float cos = dx / magnitude;
			float sin = dy / magnitude;
			if (sin >= 0f && cos >= 0f)
			{
				return Mathf.Acos(cos);
			}
			if (sin >= 0f && cos < 0f)
			{
				return Mathf.Acos(cos);
			}
			if (sin < 0f && cos < 0f)
			{
				return -Mathf.Acos(cos) + 6.28318548f;
			}
			if (sin < 0f && cos >= 0f)
			{
				return -Mathf.Acos(cos) + 6.28318548f;
			}
		}
		return 0f;
	}

	/// <summary>
	/// Draws a red sphere at each vertex and green edges between consecutive vertices. The closing
	/// edge from the last vertex to the first is drawn after the loop. At that point the colour is
	/// still the red set for the last sphere.
	/// </summary>
	private void OnDrawGizmos()
	{
		if (this.points.Length >= 2)
		{
			for (int i = 0; i < this.points.Length; i++)
			{
				Gizmos.color = Color.red;
				Gizmos.DrawSphere(this.points[i], 4f);
				if (i < this.points.Length - 1)
				{
					Gizmos.color = Color.green;
					Gizmos.DrawLine(this.points[i], this.points[i + 1]);
				}
			}
			Gizmos.DrawLine(this.points[this.points.Length - 1], this.points[0]);
		}
	}

	/// <summary>
	/// CW moves forward and CCW moves backward, wrapping. For 4 points, CW goes 3→0 and CCW goes
	/// 0→3.
	/// </summary>
	public void IncrementIndex()
	{
		if (this.mMovingOrientation == Line.MovingOrientation.CW)
		{
			this.currentIndex++;
			if (this.currentIndex >= this.points.Length)
			{
				this.currentIndex = 0;
			}
		}
		else if (this.mMovingOrientation == Line.MovingOrientation.CCW)
		{
			this.currentIndex--;
			if (this.currentIndex < 0)
			{
				this.currentIndex = this.points.Length - 1;
			}
		}
	}

	public int GetCurrentIndex()
	{
		return this.currentIndex;
	}

	public int GetNextIndex()
	{
		if (this.mMovingOrientation == Line.MovingOrientation.CW)
		{
			if (this.currentIndex == this.points.Length - 1)
			{
				return 0;
			}
			return this.currentIndex + 1;
		}
		else
		{
			if (this.currentIndex == 0)
			{
				return this.points.Length - 1;
			}
			return this.currentIndex - 1;
		}
	}

	public Vector3 GetCurrentPoint()
	{
		return this.points[this.GetCurrentIndex()];
	}

	public Vector3 GetNextPoint()
	{
		return this.points[this.GetNextIndex()];
	}

	/// <summary>
	/// Not normalised. Its magnitude is the length of the segment about to be walked.
	/// </summary>
	public Vector3 GetCurrentDirection()
	{
		return this.GetNextPoint() - this.GetCurrentPoint();
	}

	/// <summary>
	/// Replaces the upcoming vertex with its base position plus a random 2D offset inside a circle
	/// of radius `modRadius`. z is kept from the base.
	/// </summary>
	public void ModifyNextPoint()
	{
		int nextIndex = this.GetNextIndex();
		Vector2 offset = UnityEngine.Random.insideUnitCircle * this.modRadius;
		this.points[nextIndex] = new Vector3(this.basePoints[nextIndex].x + offset.x, this.basePoints[nextIndex].y + offset.y, this.basePoints[nextIndex].z);
	}
}
