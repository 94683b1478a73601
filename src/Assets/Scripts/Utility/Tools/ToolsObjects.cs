/*
 * Implements on-screen tool buttons that each use up one inventory item to apply an effect in a
 * search room. The effects are exploding search objects one by one, starting a projector effect in
 * night rooms, or sending particle trails toward active search objects. Each subclass wires its
 * UIButton click and its item-count listener in Start, then shows the current count. A click that
 * no tutorial or dialog blocks spends one owned item and runs Execute. With none owned, it opens
 * the store tool panel if the balance in the matching currency covers the price, or the bank if it
 * does not.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

	/// <summary>
	/// Shared base. toolId ties the button to an inventory item, and toolCountText shows how many
	/// the player holds. Subclasses override Execute for the effect; OnTouch does nothing in every
	/// class here.
	/// </summary>
	public class BaseToolObject : MonoBehaviour
	{
		public string toolId;
		public SpriteText toolCountText;
	
		public virtual void Execute ()
		{
		}
	
		public virtual void OnTouch (Vector2 pos)
		{
		}

		/// <summary>
		/// Subscribes a lambda that writes the new count into toolCountText. Nothing is registered
		/// if the object has no PlayerToolsItemsCountChangedHandler component.
		/// </summary>
		public void RegisterToolChangedHandler ()
		{
				PlayerToolsItemsCountChangedHandler tlHandler = GetComponent<PlayerToolsItemsCountChangedHandler>();
				if (tlHandler) {
						tlHandler.RegisterAction ((pToolId, pCount) => {
								// Count changes for other tool ids are ignored, and nothing is
								// written when no text is assigned.
								if (toolCountText && toolId == pToolId) {
										if (toolCountText) {
												toolCountText.Text = pCount.ToString ();
										}
								}
						});
				}
		}
	}

	public class DynamiteToolObject : BaseToolObject
	{
		/// <summary>
		/// Upper bound per use. If fewer search objects exist, all of them explode.
		/// </summary>
		public int numberObjectsToExplode = 5;
	
		private void Start ()
		{
				// Appends a new GUID so every spawned copy of the prefab gets a distinct name.
				name += Guid.NewGuid ().ToString ();
				// Start needs a UIButton and a PlayerToolsItemsCountChangedHandler on this object.
				// If either is missing, GetComponent returns null and the call throws.
				GetComponent<UIButton>().SetValueChangedDelegate (OnClick);
				GetComponent<PlayerToolsItemsCountChangedHandler>().RegisterAction (OnToolsCountChanged);
		
				// Without a player, the count text keeps whatever the prefab had.
				if (GS.Player != null) {
						toolCountText.Text = GS.Player.GetItemsCount (toolId).ToString ();
				}
		}
	
		public override void Execute ()
		{
				// Takes the first entries of the array GS.FindObjs returns. For example, with 8
				// found and the default of 5, indices 0 to 4 explode.
				SearchObject[] allSearchObjects = GS.FindObjs<SearchObject> ();
				List<SearchObject> explodeSearchObjects = new List<SearchObject> ();
				for (int i = 0; i < Math.Min (numberObjectsToExplode, allSearchObjects.Length); i++) {
						explodeSearchObjects.Add (allSearchObjects [i]);
				}
			
				// Pinch is turned off before the coroutine starts and back on only after the last
				// wait, so zoom stays fixed while objects explode in sequence.
				if (PinchController.Instance) {
						PinchController.Instance.DisablePinch ();
				}
				
				StartCoroutine (cor_ExplodeSearchObjectsList (explodeSearchObjects));
		}
	
		private IEnumerator cor_ExplodeSearchObjectsList (List<SearchObject> pSearchObjectsList)
		{
				for (int i = 0; i < pSearchObjectsList.Count; i++) {
						pSearchObjectsList[i].ExplodeObject();
						// There is a 0.4 s gap after each explosion, so 5 objects keep pinch
						// disabled for about 2 s.
						yield return new WaitForSeconds (0.4f);
				}
			
				if (PinchController.Instance) {
						PinchController.Instance.EnablePinch ();
				}
				
				yield break;
		}
	
		private void OnClick (IUIObject btn)
		{
				// The click is ignored while the tutorial runs or any active or modal dialog
				// exists.
				if (!TutorialController.TutorialEnabled () && !Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
						if (GS.Player != null) {
								// An owned item is spent before Execute runs; Execute itself never
								// checks the inventory.
								if (GS.Player.ContainsInventoryItem (toolId)) {
										GS.Player.ModifyInventoryItemCount (toolId, -1);
										Execute ();
								} else {
										// With none owned, the price and currency come from the
										// resource parser's info for toolId. The player is sent
										// either to the store panel to buy or to the bank.
										InventoryObjectInfo infoObj = GS.resourceParser.GetObjectInfoForPrefabId (toolId);
										switch (infoObj.GetMoneyType ()) {
										case InventoryObjectInfo.ConsumableMoneyType.Money1:
												if (Game.getMonetaryManager ().TotalSilver >= infoObj.GetPrice ()) {
														// The store panel opens only if no dialog is up and
														// the store controller reports no active window.
														if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																StoreInventoryController.Instance.ShowToolSearchPanel ();
														}
												} else {
														// The bank is opened only when it is not already
														// visible, so repeated clicks do not reopen it.
														if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																Singleton<BankController>.GetSingleton(false).ShowBank ();
														}
												}
												break;
										// Same flow as Money1 but checked against gold. Any other
										// money type matches no case and the click does nothing.
										case InventoryObjectInfo.ConsumableMoneyType.Money2:
												if (Game.getMonetaryManager ().TotalGold >= infoObj.GetPrice ()) {
														if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																StoreInventoryController.Instance.ShowToolSearchPanel ();
														}
												} else {
														if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																Singleton<BankController>.GetSingleton(false).ShowBank ();
														}
												}
												break;
										}
								}
						} else {
								// With no player loaded, the effect runs without any count change.
								Execute ();
						}
				}
		}
	
		public override void OnTouch (Vector2 pos)
		{
		}
	
		/// <summary>
		/// Keeps the count text in step with inventory changes for this toolId only.
		/// </summary>
		void OnToolsCountChanged (string pToolId, int pCount)
		{
				if (pToolId == toolId) {
						toolCountText.Text = pCount.ToString ();
				}
		}
	}

	public class FlashToolObject : BaseToolObject
	{
		/// <summary>
		/// Duration in seconds passed to the search room timer's SetProjectorEffect.
		/// </summary>
		public float flashTimeSeconds = 10f;
	
		private void Start ()
		{
				name += Guid.NewGuid ().ToString ();
				GetComponent<UIButton>().SetValueChangedDelegate (OnClick);
				GetComponent<PlayerToolsItemsCountChangedHandler>().RegisterAction (OnToolsCountChanged);
		
				if (GS.Player != null) {
						toolCountText.Text = GS.Player.GetItemsCount (toolId).ToString ();
				}
		}
	
		public override void Execute ()
		{
				// The effect applies only when room info exists and its mode is NightText.
				// Otherwise it only prints a message.
				if (GS.currentEnterWindowInfo == null) {
						print ("need night mode in rooms");
				} else {
						if (GS.currentEnterWindowInfo.RoomTimeMode != RoomModeState.NightText) {
								print ("need night mode in rooms");
						} else {
								// Skipped without error if no SearchRoomTimer singleton exists.
								if (Singleton<SearchRoomTimer>.GetSingleton(false)) {
										Singleton<SearchRoomTimer>.GetSingleton(false).SetProjectorEffect (flashTimeSeconds);
								}			
						}
				}
		}
	
		private void OnClick (IUIObject btn)
		{
				// Unlike the other tools, this one needs current room info before it reacts to a
				// click at all.
				if (!TutorialController.TutorialEnabled () && !Utility.ExistActiveDialog && !Utility.ExistModalDialog && GS.currentEnterWindowInfo != null) {
						// The spend-or-buy path also needs night mode. If the player is missing or
						// the room is not at night, Execute runs directly and, outside night mode,
						// only prints its message.
						if (GS.Player != null && GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.NightText) {
								if (GS.Player.ContainsInventoryItem (toolId)) {
										GS.Player.ModifyInventoryItemCount (toolId, -1);
										Execute ();
								} else {
										InventoryObjectInfo infoObj = GS.resourceParser.GetObjectInfoForPrefabId (toolId);
										switch (infoObj.GetMoneyType ()) {
										case InventoryObjectInfo.ConsumableMoneyType.Money1:
												if (Game.getMonetaryManager ().TotalSilver >= infoObj.GetPrice ()) {
														if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																StoreInventoryController.Instance.ShowToolSearchPanel ();
														}
												} else {
														if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																Singleton<BankController>.GetSingleton(false).ShowBank ();
														}
												}
												break;
										case InventoryObjectInfo.ConsumableMoneyType.Money2:
												if (Game.getMonetaryManager ().TotalGold >= infoObj.GetPrice ()) {
														if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																StoreInventoryController.Instance.ShowToolSearchPanel ();
														}
												} else {
														if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																Singleton<BankController>.GetSingleton(false).ShowBank ();
														}
												}
												break;
										}
								}
						} else {
								Execute ();
						}
				}
		}
	
		public override void OnTouch (Vector2 pos)
		{
		}
	
		/// <summary>
		/// Keeps the count text in step with inventory changes for this toolId only.
		/// </summary>
		void OnToolsCountChanged (string pToolId, int pCount)
		{
				if (pToolId == toolId) {
						toolCountText.Text = pCount.ToString ();
				}
		}
	}

	public class MagnifierToolObject : BaseToolObject
	{
		/// <summary>
		/// Held per instance and passed by ref to U.LoadPrefabIfNeeded with the Effects/Magnifier
		/// path before each spawn.
		/// </summary>
		GameObject mMagnifierParticlesPrefab;
	
		/// <summary>
		/// Number of active search objects that get a trail per use. The tutorial branches in
		/// OnClick react only when this is 1.
		/// </summary>
		public int numberShowedObjects = 1;
	
		private void Start ()
		{
				name += Guid.NewGuid ().ToString ();
				GetComponent<UIButton>().SetValueChangedDelegate (OnClick);
				GetComponent<PlayerToolsItemsCountChangedHandler>().RegisterAction (OnToolsCountChanged);
		
				if (GS.Player != null) {
						toolCountText.Text = GS.Player.GetItemsCount (toolId).ToString ();
				}
		}
	
		public override void Execute ()
		{
				SearchObject searchObject = null;
				// Targets are the first entries of the search controller's active list. For
				// example, 3 active with the default of 1 targets only index 0.
				List<SearchObject> activeObjects = Singleton<SearchController>.GetSingleton(false).FindActiveSearchObjects ();
				for (int i = 0; i < Math.Min (numberShowedObjects, activeObjects.Count); i++) {
						if (PinchController.Instance) {
								PinchController.Instance.DisablePinch ();
						}
						
						searchObject = activeObjects [i];
			
						// Unity's bool conversion skips entries that are null or already
						// destroyed.
						if (searchObject) {
								if (PinchController.Instance) {
										PinchController.Instance.DisablePinch ();
								}
				    			
								U.LoadPrefabIfNeeded (ref mMagnifierParticlesPrefab, "Effects/Magnifier");
				    
								// The trail runs from a point 50 units left of the button's
								// converted position to the target, with both ends at z -51.
								Vector3 start = U.MC2PC (transform.position);
								start = new Vector3 (start.x - 50f, start.y, -51f);
								Vector3 end = new Vector3 (searchObject.transform.position.x, searchObject.transform.position.y, -51f);
				    
								// The cast and GetComponent expect the loaded prefab to carry a
								// MagnifierParticlesEffect.
								GameObject particleObj = Instantiate (mMagnifierParticlesPrefab, new Vector3 (start.x - 50f, start.y, -51f), Quaternion.identity) as GameObject;
								MagnifierParticlesEffect particleController = particleObj.GetComponent<MagnifierParticlesEffect>();
				    
								// The last StartMoving argument is true only when room info exists
								// and its mode is NightText.
								if (GS.currentEnterWindowInfo != null) {
										if (GS.currentEnterWindowInfo.RoomTimeMode == RoomModeState.NightText) {
												particleController.StartMoving (start, end, searchObject.gameObject, true);
										} else {
												particleController.StartMoving (start, end, searchObject.gameObject, false);
										}
								} else {
										particleController.StartMoving (start, end, searchObject.gameObject, false);
								}
						}
				}
		}
	
		/// <summary>
		/// Tutorial variant. It targets the first active object whose name starts with the given
		/// prefix and always passes false for night mode.
		/// </summary>
		private void ExecuteOnObjectWithName (string pSearchObjectStartName)
		{
				SearchObject searchObject = Singleton<SearchController>.GetSingleton(false).FindActiveSearchObjectWichNameStartsWith (pSearchObjectStartName);
		
				if (PinchController.Instance) {
						PinchController.Instance.DisablePinch ();
				}
			
				U.LoadPrefabIfNeeded (ref mMagnifierParticlesPrefab, "Effects/Magnifier");
			
				Vector3 start = U.MC2PC (transform.position);
				start = new Vector3 (start.x - 50f, start.y, -51f);
				Vector3 end = new Vector3 (searchObject.transform.position.x, searchObject.transform.position.y, -51f);
			
				GameObject particleObj = Instantiate (mMagnifierParticlesPrefab, new Vector3 (start.x - 50f, start.y, -51f), Quaternion.identity) as GameObject;
				MagnifierParticlesEffect particleController = particleObj.GetComponent<MagnifierParticlesEffect>();
			
				particleController.StartMoving (start, end, searchObject.gameObject, false);
		}
	
		private void OnClick (IUIObject btn)
		{
				// Outside the tutorial this follows the same spend-or-buy flow as the other tools.
				if (!TutorialController.TutorialEnabled ()) {
						if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
								if (GS.Player != null) {
										if (GS.Player.ContainsInventoryItem (toolId)) {
												GS.Player.ModifyInventoryItemCount (toolId, -1);
												Execute ();
										} else {
												InventoryObjectInfo infoObj = GS.resourceParser.GetObjectInfoForPrefabId (toolId);
												switch (infoObj.GetMoneyType ()) {
												case InventoryObjectInfo.ConsumableMoneyType.Money1:
														if (Game.getMonetaryManager ().TotalSilver >= infoObj.GetPrice ()) {
																if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																		StoreInventoryController.Instance.ShowToolSearchPanel ();
																}
														} else {
																if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																		Singleton<BankController>.GetSingleton(false).ShowBank ();
																}
														}
														break;
												case InventoryObjectInfo.ConsumableMoneyType.Money2:
														if (Game.getMonetaryManager ().TotalGold >= infoObj.GetPrice ()) {
																if (!Utility.ExistActiveDialog && !Utility.ExistModalDialog && StoreInventoryController.Instance.IsNoActiveWindow ()) {
																		StoreInventoryController.Instance.ShowToolSearchPanel ();
																}
														} else {
																if (!Singleton<BankController>.GetSingleton(false).IsVisible) {
																		Singleton<BankController>.GetSingleton(false).ShowBank ();
																}
														}
														break;
												}
										}
								} else {
										Execute ();
								}
						}
				} else {
						// During the tutorial only certain stages react, and only for a
						// single-object magnifier with no dialog open. CLICK_ON_TOOL aims at an
						// object whose name starts with bottle, removes the arrows and moves to
						// TOOL_CLICKED.
						if (Singleton<TutorialController>.GetSingleton(false).GetStage () == TutorialStages.CLICK_ON_TOOL && numberShowedObjects == 1 && !Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
								ExecuteOnObjectWithName ("bottle");
								Singleton<TutorialController>.GetSingleton(false).DestroyAllArrows ();
								Singleton<TutorialController>.GetSingleton(false).SetStage (TutorialStages.TOOL_CLICKED);
						}
			
						// The stage is read again for each check, so these checks see TOOL_CLICKED
						// if it was just set. In these search stages the tool runs free, with no
						// item spent.
						if (Singleton<TutorialController>.GetSingleton(false).GetStage () == TutorialStages.SEARCH_IN_LIVINGROOM && numberShowedObjects == 1 && !Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
								Execute ();
						}
			
						if (Singleton<TutorialController>.GetSingleton(false).GetStage () == TutorialStages.SEARCH_IN_BUTLERS_ROOM && numberShowedObjects == 1 && !Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
								Execute ();
						}
				}
		}
	
		public override void OnTouch (Vector2 pos)
		{
		}
	
		/// <summary>
		/// Keeps the count text in step with inventory changes for this toolId only.
		/// </summary>
		void OnToolsCountChanged (string pToolId, int pCount)
		{
				if (pToolId == toolId) {
						toolCountText.Text = pCount.ToString ();
				}
		}
	}
