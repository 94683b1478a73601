/*
 * Adds a collection item when started, then shows a pickup that flies off, destroys itself and may
 * announce a finished collection. StartObject stores the item, adds it only if GS.UserInfo exists,
 * saves and starts the timer. Tap, CollectLoot or WaitAndApply, whichever runs first, sets clicked
 * and animates with UpdateUser as the callback. UpdateUser opens the completion dialog if its
 * checks pass and then destroys the object.
 */
using System;
using System.Collections;
using UnityEngine;

public class CollectionObject : LootObject
{
	private bool effectApplied;

	private InventoryObjectInfo currentObjectInfo;

	private bool clicked;

	public float waitTime = 5f;

	public int numberSilver = 500;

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

	/// <summary>
	/// Does its work at most once because of effectApplied. OnDisable also calls it, including the
	/// disable that follows its own Destroy.
	/// </summary>
	public void UpdateUser()
	{
		if (!effectApplied)
		{
			effectApplied = true;
			// Every check must hold: the item is of type CollectionsItem, the resource parser
			// lists it as a collection object, and the user holds all pieces of that collection
			// but not the collection itself.
			if (currentObjectInfo != null && currentObjectInfo.ObjectType == InventoryObjectType.CollectionsItem && GS.resourceParser != null && GS.resourceParser.IsCollectionObject(currentObjectInfo.PrefabId) && GS.UserInfo != null && GS.UserInfo.ContainsAllForCollectionAndNotContainsCollection(currentObjectInfo.CollectionId))
			{
				UniversalDialog universalDialog = GS.FindObj<UniversalDialog>();
				// Skips the dialog if another UniversalDialog, an active dialog or a modal dialog
				// is present, or if the mode is not Common. The object is destroyed in every case.
				if (!universalDialog && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && Utility.gm == GameMode.Common)
				{
					Collection collection = GS.resourceParser.GetCollection(currentObjectInfo.CollectionId);
					GameObject collectionView = UnityEngine.Object.Instantiate(collection.GetPrefab()) as GameObject;
					// Tints the preview to half brightness, (0.5, 0.5, 0.5, 1), before the dialog
					// shows it.
					collectionView.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
					Utility.ShowUniversalDialog(string.Empty, Localizator.getText("YouCollectItems"), collectionView, delegate
					{
						CollectionsUtils.InstanceOf<CollectionsPanelController>().Show(delegate
						{
							CollectionsPanel collectionsPanel = CollectionsUtils.InstanceOf<CollectionsPanel>();
							collectionsPanel.currentPage = GS.resourceParser.GetCollection(currentObjectInfo.CollectionId).Page;
							collectionsPanel.LoadCurrent();
						});
					}, delegate
					{
					});
				}
			}
			UnityEngine.Object.Destroy(base.gameObject);
		}
	}

	public void StartObject(InventoryObjectInfo objectInfo)
	{
		currentObjectInfo = objectInfo;
		this.SafeTapReceiver().tapAction = Tap;
		if (GS.UserInfo != null)
		{
			GS.UserInfo.AddInventoryItem(currentObjectInfo.PrefabId);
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
