/*
 * Orbits the object around a centre in its parent's x-y plane for a set time, then runs an
 * optional callback. The radius grows by a fixed step after each full turn, and the object is not
 * destroyed.
 */
using System;
using UnityEngine;

[AddComponentMenu("FC/Effects/RotateByCircle")]
public class RotateByCircle : MonoBehaviour
{
	/// <summary>
	/// Kept across runs, since Rotate does not reset it, so a later run continues from the angle
	/// where the previous one stopped.
	/// </summary>
	float currentAngle;
	float currentTimer;
	Vector3 center;
	float radius;
	float deltaRadius;
	/// <summary>
	/// Radians per second, since the angle feeds Mathf.Cos and Mathf.Sin directly.
	/// </summary>
	float rotationSpeed;
	float rotationTime;
	Action actionWhenCompleted;
	bool rotated;
	
	public void Rotate(Vector3 center, float radius, float deltaRadius, float rotationSpeed, float rotationTime, Action actionWhenCompleted = null)
	{
		if(!rotated)
		{
			this.actionWhenCompleted = actionWhenCompleted;
			this.center = center;
			this.radius = radius;
			this.deltaRadius = deltaRadius;
			this.rotationSpeed = rotationSpeed;
			this.rotationTime = rotationTime;
			currentTimer = 0;
			rotated = true;
		}
	}
	
	void Update ()
	{
		if(rotated)
		{
			float angleDelta = rotationSpeed * Time.deltaTime;
			currentTimer += Time.deltaTime;
			currentAngle += angleDelta;
			
			transform.localPosition = center + radius * new Vector3(Mathf.Cos(currentAngle), Mathf.Sin(currentAngle), 0);
			// After each full turn the angle wraps by 2π and the radius grows; the position was
			// already set this frame, so the larger radius shows from the next frame.
			if(currentAngle >= 2 * Mathf.PI)
			{
				currentAngle -= 2 * Mathf.PI;
				radius += deltaRadius;
			}
			
			if(currentTimer >= rotationTime)
			{
				rotated = false;
				if(actionWhenCompleted != null)
					actionWhenCompleted();
			}
		}
	}
}
