/*
 * Adds a given amount of energy to the player in Setup, saves, then shows a pickup that flies to
 * the HUD experience view and destroys itself. Setup must run first to connect Tap and start the
 * timer. Tap, CollectLoot and WaitAndApply share clicked, so only the first animates. UpdateUser,
 * passed as the callback, destroys the object once.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnergyObjectUniversal : LootObject
{
	private bool effectApplied;

	private bool clicked;

	private float waitTime = 5f;

	/// <summary>
	/// The energy is granted here before any tap, so tapping or timing out only plays the visual.
	/// </summary>
	public void Setup(int numberEnergy, float waitTime)
	{
		this.waitTime = waitTime;
		this.SafeTapReceiver().tapAction = Tap;
		GS.Player.AddEnergy(numberEnergy);
		LocalSaver.save();
		StartCoroutine(WaitAndApply());
	}

	private IEnumerator WaitAndApply()
	{
		yield return new WaitForSeconds(waitTime);
		if (!clicked)
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.TakeEnergy();
			}
			Vector3 expViewPosition = Singleton<HUDv2>.GetSingleton().GetExpViewPosition();
			expViewPosition = new Vector3(expViewPosition.x, expViewPosition.y, base.transform.position.z);
			clicked = true;
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), expViewPosition, 0.5f, UpdateUser);
		}
	}

	public void UpdateUser()
	{
		if (!effectApplied)
		{
			effectApplied = true;
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void Tap(Vector2 pos)
	{
		// Taps are accepted in Search mode as well as Common, when the tap resolves to this
		// object's name.
		if (!clicked && Utility.MCObjName(pos) == base.name && (Utility.gm == GameMode.Common || Utility.gm == GameMode.Search))
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.TakeEnergy();
			}
			clicked = true;
			Vector3 expViewPosition = Singleton<HUDv2>.GetSingleton().GetExpViewPosition();
			expViewPosition = new Vector3(expViewPosition.x, expViewPosition.y, base.transform.position.z);
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), expViewPosition, 0.5f, UpdateUser);
		}
	}

	private void OnDisable()
	{
		UpdateUser();
	}

	/// <summary>
	/// Starts the same move as Tap but plays no sound.
	/// </summary>
	public override void CollectLoot()
	{
		if (!clicked && (Utility.gm == GameMode.Common || Utility.gm == GameMode.Search))
		{
			clicked = true;
			Vector3 expViewPosition = Singleton<HUDv2>.GetSingleton().GetExpViewPosition();
			expViewPosition = new Vector3(expViewPosition.x, expViewPosition.y, base.transform.position.z);
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), expViewPosition, 0.5f, UpdateUser);
		}
	}
}
