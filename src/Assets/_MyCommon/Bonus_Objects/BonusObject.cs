/*
 * Adds an inventory item to the user as soon as it is started, saves, then shows a pickup that
 * shrinks, moves off and destroys itself. StartObject or startObject stores the item, connects Tap
 * to the tap receiver and starts WaitAndApply. Whichever of Tap, CollectLoot or the timer runs
 * first sets clicked and starts the one animation, with UpdateUser passed as its callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class BonusObject : LootObject
{
	private bool effectApplied;

	private InventoryObjectInfo currentObjectInfo;

	/// <summary>
	/// Shared by Tap, CollectLoot and WaitAndApply, so only the first of them starts an animation.
	/// </summary>
	private bool clicked;

	public float waitTime = 5f;

	public int numberSilver = 500;

	/// <summary>
	/// If nothing claimed the object within waitTime seconds (5 by default), moves it toward (0,
	/// 500) at its own z over 1.5 seconds.
	/// </summary>
	private IEnumerator WaitAndApply()
	{
		yield return new WaitForSeconds(waitTime);
		if (!clicked)
		{
			Vector3 targetPosition = new Vector3(0f, 500f, base.transform.position.z);
			targetPosition = new Vector3(targetPosition.x, targetPosition.y, base.transform.position.z);
			clicked = true;
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), targetPosition, 1.5f, UpdateUser);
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

	public void StartObject(InventoryObjectInfo objectInfo)
	{
		currentObjectInfo = objectInfo;
		this.SafeTapReceiver().tapAction = Tap;
		GS.UserInfo.AddInventoryItem(currentObjectInfo.PrefabId);
		LocalSaver.save();
		StartCoroutine(WaitAndApply());
	}

	/// <summary>
	/// Adds the item count times through GS.Player; a count of zero or less adds nothing but still
	/// saves and starts the timer.
	/// </summary>
	public void startObject(InventoryObjectInfo objectInfo, int count)
	{
		currentObjectInfo = objectInfo;
		this.SafeTapReceiver().tapAction = Tap;
		for (int i = 0; i < count; i++)
		{
			GS.Player.AddInventoryItem(currentObjectInfo.PrefabId);
		}
		LocalSaver.save();
		StartCoroutine(WaitAndApply());
	}

	public void Tap(Vector2 pos)
	{
		if (!clicked && Utility.MCObjName(pos) == base.name && Utility.gm == GameMode.Common)
		{
			SoundController.Instance.PlayEffect1Sound();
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
		if (!clicked && Utility.gm == GameMode.Common)
		{
			SoundController.Instance.PlayEffect1Sound();
			clicked = true;
			Vector3 silverViewPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
			silverViewPosition = new Vector3(silverViewPosition.x, silverViewPosition.y, base.transform.position.z);
			AnimationController.Instance.ScaleAndMoveTo(base.transform, new Vector3(0.05f, 0.05f, 1f), silverViewPosition, 0.5f, UpdateUser);
		}
	}
}
