/*
 * Credits a given amount of silver in Setup, saves, logs it, then shows a pickup that flies to the
 * HUD silver view and destroys itself. Setup sets the delay, connects Tap and starts WaitAndApply.
 * Tap, CollectLoot and the timer share clicked, so only the first plays the money sound and the
 * shrink-and-move. That animation's callback, UpdateUser, destroys the object once.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("MysteryManor/SilverObjectUniversal")]
public class SilverObjectUniversal : LootObject
{
	private bool effectApplied;

	private bool clicked;

	private float waitTime = 5f;

	/// <summary>
	/// The amount is credited immediately; later interaction only changes how the pickup leaves.
	/// </summary>
	public void Setup(int numberSilver, float waitTime)
	{
		this.waitTime = waitTime;
		this.SafeTapReceiver().tapAction = Tap;
		Game.getMonetaryManager().AddSilver(numberSilver, false, true);
		LocalSaver.save();
		print("Added silver to user " + numberSilver);
		StartCoroutine(WaitAndApply());
	}

	private IEnumerator WaitAndApply()
	{
		// If untouched after waitTime seconds, flies to the silver view over 1.5 seconds, three
		// times a tap's 0.5.
		yield return new WaitForSeconds(waitTime);
		if (!clicked)
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.TakeMoney();
			}
			Vector3 silverViewPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
			silverViewPosition = new Vector3(silverViewPosition.x, silverViewPosition.y, base.transform.position.z);
			clicked = true;
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), silverViewPosition, 1.5f, UpdateUser);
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
		// Taps count in Common or Search mode, and only if the tap resolves to this object's name.
		if (!clicked && Utility.MCObjName(pos) == base.name && (Utility.gm == GameMode.Common || Utility.gm == GameMode.Search))
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.TakeMoney();
			}
			clicked = true;
			Vector3 silverViewPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
			silverViewPosition = new Vector3(silverViewPosition.x, silverViewPosition.y, base.transform.position.z);
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), silverViewPosition, 0.5f, UpdateUser);
		}
	}

	private void OnDisable()
	{
		UpdateUser();
	}

	public override void CollectLoot()
	{
		if (!clicked && (Utility.gm == GameMode.Common || Utility.gm == GameMode.Search))
		{
			if (SoundController.Instance)
			{
				SoundController.Instance.TakeMoney();
			}
			clicked = true;
			Vector3 silverViewPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
			silverViewPosition = new Vector3(silverViewPosition.x, silverViewPosition.y, base.transform.position.z);
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), silverViewPosition, 0.5f, UpdateUser);
		}
	}
}
