/*
 * Moves a monster's foot object along its `Line`, one segment at a time. `Update` lerps between
 * the current point and the next point, and when a segment finishes, `SetupNewLine` advances the
 * index, jitters the next vertex, picks a randomised speed and turns to face the new heading. The
 * `zombie` visual is kept 80 units above the foot and pushed along z by an amount that grows with
 * the monster's view index.
 */
using System;
using UnityEngine;

public class MoveAlongLine : MonoBehaviour
{
	public GameObject zombie;

	private Line line;

	private bool movingEnabled;

	private float lineTime;

	private float currentTimer;

	public float speed = 1f;

	private float zombieYOffset = 80f;

	private NPCCharacter mCharacter;

	private float mRndOffset;

	public void Start()
	{
		base.GetComponent<FootManager>().Step();
		// The parent object must carry an `NPCCharacter`, because `Update` reads its `ViewIndex`.
		this.mCharacter = base.transform.parent.GetComponent<NPCCharacter>();
		this.mRndOffset = UnityEngine.Random.value;
	}

	private void Update()
	{
		if (this.movingEnabled && this.line)
		{
			this.currentTimer += Time.deltaTime;
			// At first `lineTime` is 0, so t is infinite. Lerp clamps it to the next point, and
			// the t ≥ 1 check starts a real segment at once.
			float t = this.currentTimer / this.lineTime;
			Vector3 linePosition = Vector3.Lerp(this.line.GetCurrentPoint(), this.line.GetNextPoint(), t);
			base.transform.localPosition = new Vector3(linePosition.x, linePosition.y, base.transform.localPosition.z);
			// For view index 3 and offset 0.5, z moves by −0.2 × 3 × 0.7 = −0.42, which staggers
			// overlapping monsters.
			this.zombie.transform.position = base.transform.position + Vector3.up * this.zombieYOffset - 0.2f * this.mCharacter.ViewIndex * (this.mRndOffset + 0.2f) * Vector3.forward;
			if (t >= 1f)
			{
				this.SetupNewLine();
			}
		}
	}

	private void SetupNewLine()
	{
		this.movingEnabled = true;
		this.line.IncrementIndex();
		this.line.ModifyNextPoint();
		this.lineTime = this.line.GetCurrentDirection().magnitude / this.GetModifiedSpeed();
		this.currentTimer = 0f;
		base.GetComponent<RotateToLine>().Rotate(this.line);
	}

	/// <summary>
	/// Returns the speed varied by up to ±40%. At a speed of 1 the result lies between 0.6 and 1.4.
	/// </summary>
	private float GetModifiedSpeed()
	{
		float speedOffset = -0.4f * this.speed + 2f * UnityEngine.Random.value * 0.4f * this.speed;
		return this.speed + speedOffset;
	}

	public void EnableMoving()
	{
		this.movingEnabled = true;
	}

	public void DisableMoving()
	{
		this.movingEnabled = false;
	}

	public bool IsMovingEnabled
	{
		get
		{
			return this.movingEnabled;
		}
	}

	private void OnDisable()
	{
		this.movingEnabled = false;
	}

	/// <summary>
	/// The line object becomes a child of this transform.
	/// </summary>
	public void SetLine(Line line)
	{
		line.gameObject.transform.parent = base.transform;
		this.line = line;
	}
}
