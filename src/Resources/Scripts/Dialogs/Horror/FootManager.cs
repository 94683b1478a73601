/*
 * Drives a looping footprint trail for one walker. `Step` starts a coroutine that alternately
 * spawns a left foot and a right foot, with `nextFootTime` seconds between them, until the
 * component is disabled. Each foot is placed at a fixed offset relative to this object and then
 * reparented to the map, so it stays where it landed. Each foot is given an animation clip, named
 * "Step", that fades its material colour out to zero alpha over `footAnimationTime`. It then gets
 * a `Foot` component, whose `Step` is called right after creation.
 */
using System;
using System.Collections;
using UnityEngine;

public class FootManager : MonoBehaviour
{
	public enum FootType
	{
		Left,
		Right
	}

	public GameObject leftFootPrefab;

	public GameObject rightFootPrefab;

	private GameObject leftFoot;

	private GameObject rightFoot;

	/// <summary>
	/// Local offsets from this transform: the left foot is 10 units up on y and the right foot 10
	/// units down, which gives the two tracks.
	/// </summary>
	private Vector3 leftFootPosition = new Vector3(0f, 10f, 0f);

	private Vector3 rightFootPosition = new Vector3(0f, -10f, 0f);

	public float footAnimationTime = 3f;

	public float nextFootTime = 0.6f;

	/// <summary>
	/// Nothing in this class sets this to false, so the loop runs until the coroutine is stopped.
	/// </summary>
	private bool stepEnabled = true;

	private void Start()
	{
	}

	/// <summary>
	/// Each call starts another independent coroutine, so calling it twice produces two interleaved
	/// trails.
	/// </summary>
	public void Step()
	{
		base.StartCoroutine(this._step());
	}

	private GameObject CreateLeftFoot()
	{
		// The foot is spawned far off, and only its local transform matters once it is parented
		// below.
		GameObject foot = UnityEngine.Object.Instantiate(this.leftFootPrefab, new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;
		// Parenting first lets the local rotation and offset apply in this object's frame.
		// Reparenting to the map afterwards keeps the world pose, so the footprint is left behind
		// as the walker moves on.
		foot.transform.parent = base.transform;
		foot.transform.localRotation = Quaternion.identity;
		foot.transform.localPosition = this.leftFootPosition;
		this.AddAnimationToFoot(foot);
		foot.transform.parent = MoveMap.Instance.transform;
		foot.AddComponent<Foot>();
		return foot;
	}

	private GameObject CreateRightFoot()
	{
		GameObject foot = UnityEngine.Object.Instantiate(this.rightFootPrefab, new Vector3(5000f, 5000f, 100f), Quaternion.identity) as GameObject;
		foot.transform.parent = base.transform;
		foot.transform.localRotation = Quaternion.identity;
		foot.transform.localPosition = this.rightFootPosition;
		this.AddAnimationToFoot(foot);
		foot.transform.parent = MoveMap.Instance.transform;
		foot.AddComponent<Foot>();
		return foot;
	}

	/// <summary>
	/// Builds one clip on the material's `_Color`. Red, green and blue are flat lines that keep the
	/// current colour. Alpha runs linearly from its current value to 0 over `footAnimationTime`.
	/// With the default of 3 and a starting alpha of 1, alpha is 0.5 at 1.5 s.
	/// </summary>
	private void AddAnimationToFoot(GameObject foot)
	{
		Animation animation = foot.AddComponent<Animation>();
		AnimationCurve redCurve = AnimationCurve.Linear(0f, foot.renderer.material.GetColor("_Color").r, this.footAnimationTime, foot.renderer.material.GetColor("_Color").r);
		AnimationCurve greenCurve = AnimationCurve.Linear(0f, foot.renderer.material.GetColor("_Color").g, this.footAnimationTime, foot.renderer.material.GetColor("_Color").g);
		AnimationCurve blueCurve = AnimationCurve.Linear(0f, foot.renderer.material.GetColor("_Color").b, this.footAnimationTime, foot.renderer.material.GetColor("_Color").b);
		AnimationCurve alphaCurve = AnimationCurve.Linear(0f, foot.renderer.material.GetColor("_Color").a, this.footAnimationTime, 0f);
		AnimationClip animationClip = new AnimationClip();
		animationClip.SetCurve(string.Empty, typeof(Material), "_Color.r", redCurve);
		animationClip.SetCurve(string.Empty, typeof(Material), "_Color.g", greenCurve);
		animationClip.SetCurve(string.Empty, typeof(Material), "_Color.b", blueCurve);
		animationClip.SetCurve(string.Empty, typeof(Material), "_Color.a", alphaCurve);
		animation.AddClip(animationClip, "Step");
	}

	public GameObject CreateFoot(FootManager.FootType footType)
	{
		if (footType == FootManager.FootType.Left)
		{
			return this.CreateLeftFoot();
		}
		return this.CreateRightFoot();
	}

	/// <summary>
	/// One pass of the loop takes 2 × `nextFootTime`, so 1.2 s at the default, with one left and
	/// one right print.
	/// </summary>
	private IEnumerator _step()
	{
		while (this.stepEnabled)
		{
			this.leftFoot = this.CreateFoot(FootManager.FootType.Left);
			this.leftFoot.GetComponent<Foot>().Step();
			yield return new WaitForSeconds(this.nextFootTime);
			this.rightFoot = this.CreateFoot(FootManager.FootType.Right);
			this.rightFoot.GetComponent<Foot>().Step();
			yield return new WaitForSeconds(this.nextFootTime);
		}
		yield break;
	}

	/// <summary>
	/// Stops the stepping loop. Feet that were already created are reparented to the map and are
	/// not touched here.
	/// </summary>
	private void OnDisable()
	{
		base.StopAllCoroutines();
	}
}
