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

	public float GetAngle()
	{
		if (this.mMovingOrientation == Line.MovingOrientation.CW)
		{
			int num;
			int currentIndex = this.currentIndex;
			if (currentIndex == this.points.Length - 1)
			{
				num = 0;
			}
			else
			{
				num = currentIndex + 1;
			}
			float num2 = this.points[num].x - this.points[currentIndex].x;
			float num3 = this.points[num].y - this.points[currentIndex].y;
			float magnitude = (this.points[num] - this.points[currentIndex]).magnitude;
			float num4 = num2 / magnitude;
			float num5 = num3 / magnitude;
			if (num5 >= 0f && num4 >= 0f)
			{
				return Mathf.Acos(num4);
			}
			if (num5 >= 0f && num4 < 0f)
			{
				return Mathf.Acos(num4);
			}
			if (num5 < 0f && num4 < 0f)
			{
				return -Mathf.Acos(num4) + 6.28318548f;
			}
			if (num5 < 0f && num4 >= 0f)
			{
				return -Mathf.Acos(num4) + 6.28318548f;
			}
		}
		else
		{
			int num6;
			int currentIndex2 = this.currentIndex;
			if (currentIndex2 == 0)
			{
				num6 = this.points.Length - 1;
			}
			else
			{
				num6 = currentIndex2 - 1;
			}
			float num7 = this.points[num6].x - this.points[currentIndex2].x;
			float num8 = this.points[num6].y - this.points[currentIndex2].y;
			float magnitude2 = (this.points[num6] - this.points[currentIndex2]).magnitude;
			float num9 = num7 / magnitude2;
			float num10 = num8 / magnitude2;
			if (num10 >= 0f && num9 >= 0f)
			{
				return Mathf.Acos(num9);
			}
			if (num10 >= 0f && num9 < 0f)
			{
				return Mathf.Acos(num9);
			}
			if (num10 < 0f && num9 < 0f)
			{
				return -Mathf.Acos(num9) + 6.28318548f;
			}
			if (num10 < 0f && num9 >= 0f)
			{
				return -Mathf.Acos(num9) + 6.28318548f;
			}
		}
		return 0f;
	}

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

	public Vector3 GetCurrentDirection()
	{
		return this.GetNextPoint() - this.GetCurrentPoint();
	}

	public void ModifyNextPoint()
	{
		int nextIndex = this.GetNextIndex();
		Vector2 vector = UnityEngine.Random.insideUnitCircle * this.modRadius;
		this.points[nextIndex] = new Vector3(this.basePoints[nextIndex].x + vector.x, this.basePoints[nextIndex].y + vector.y, this.basePoints[nextIndex].z);
	}
}
