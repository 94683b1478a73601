/*
 * Shows the outcome of the last room search and applies its rewards when dismissed. Setup saves
 * the player and updates room progress. It then fills texts from GS.currentRoomResult and
 * GS.currentEnterWindowInfo, rolls which findable items drop into needGeneratedObjects, checks the
 * record time and places a room icon. OkButtonClickHandler, bound to both buttons, spawns the
 * dropped items and animates them toward the room on the map. It also rolls a weapon, emits exp
 * and money, and plays a dismiss transition whose end resets room variables and destroys the
 * panel. Setup must run before the click, because the click reads needGeneratedObjects.
 */
using UnityEngine;
using System.Collections.Generic;

public class RoomResultsPanel : MonoBehaviour
{
	// for game state's "InGameRoom"
	public SpriteText roomNameText;
	public SpriteText successFailText;
	public SpriteText foundedNumberText;
	public SpriteText roomLevelText;
	public UIProgressBar roomProgressBar;
	public SpriteText experienceText;
	public SpriteText moneyText;
	public UIScrollList foundedItemsList;
	public UIButton okButton;
	public UIButton closeSmallButton;

	public SpriteText timeText;
	public SpriteText minTimeText;
	
	/// <summary>
	/// Local placement of the room icon under this panel; the rotation below is in degrees around
	/// z.
	/// </summary>
	private Vector3 iconPosition = new Vector3(154.4f, 149.8f, 0.2f);
	private float iconRotationZ = 4.7f;
	/// <summary>
	/// Items that dropped; set to null after a failed search so the click spawns nothing.
	/// </summary>
	private List<InventoryObjectInfo> needGeneratedObjects;
	private GameObject iconInstance;

	public void Setup()
	{
		// GS.wasLastRoom gates both this method and RoomResultVerifier.
		if (!GS.wasLastRoom) return;

		if (Singleton<DbHandler>.GetSingleton()) {
			Singleton<DbHandler>.GetSingleton().writePlayer(GS.Player.getPlayerData());
		}
		// Room progress is updated before the room level and progress bar below are read.
		GamePlay.updateRoomProgress();
		
		roomNameText.Text = GS.currentEnterWindowInfo.RoomName;
		successFailText.Text = GS.currentRoomResult.getResultStateLoc();
		if (GS.currentRoomResult != null && Singleton<StatisticController>.Instance) {
			Singleton<StatisticController>.Instance.EndGameRequest(GS.currentRoomResult);
		}
		// Non-match-3 results show the label followed by found/total, for example 7/10; match-3
		// results show nothing here.
		if (! GS.currentRoomResult.isMatch3 ) {
			foundedNumberText.Text = Localizator.getText("static_items")
				+ " "
				+ GS.currentRoomResult.itemsFounded.ToString()
				+"/"
				+ GS.currentRoomResult.itemsAlways.ToString();	
		}
		else
		{
			foundedNumberText.Text = string.Empty;
		}
		roomLevelText.Text = PlayerRoomsAPI.getRoom(GS.GetLastRoom()).getRoomLevelLoc();
		roomProgressBar.Value = PlayerRoomsAPI.getRoomExp(GS.GetLastRoom()) / 100.0f;
		// A failed search shows 0 exp and 0 money. On success the values shown are the ones copied
		// into the enter window.
		if (GS.currentRoomResult.resultState == RoomResultState.Success)
		{
			experienceText.Text = GS.currentEnterWindowInfo.ResultExpValue.ToString();
			moneyText.Text = GS.currentEnterWindowInfo.ResultMoneyValue.ToString();
		} else {
			experienceText.Text = 0.ToString();
			moneyText.Text = 0.ToString();
		}
		
		foundedItemsList.Resetup();
		if (GS.currentRoomResult.resultState == RoomResultState.Success) {
			AddItemsToList();
		}
		else {
			needGeneratedObjects = null;
		}
		
		setCurTimeText(GS.currentRoomResult.roomSearchTime);
		// The record is checked only when the result asks for it, and setMinTimeText may store a
		// new record.
		if (GS.currentRoomResult.needCountRecordTime) {
			setMinTimeText(GS.currentEnterWindowInfo.RoomId.Trim(), GS.currentEnterWindowInfo.RoomTimeMode, GS.currentRoomResult.roomSearchTime);
		}
		
		if (GS.currentRoomResult.resultState == RoomResultState.Success &&
			SoundController.Instance)
		{
			SoundController.Instance.RoomSuccess();
		}
		else if (SoundController.Instance)
		{
			SoundController.Instance.RoomFail();
		}
		
		okButton.SetValueChangedDelegate(OkButtonClickHandler);
		closeSmallButton.SetValueChangedDelegate(OkButtonClickHandler);
		
		// this code-block sets room icon
		GameObject roomIcon = null;
		// Unknown room ids fall back to the R1 icon.
		switch (GS.currentEnterWindowInfo.RoomId.Trim()) {
		case "r1":
			roomIcon = Utility.CreateObject("RoomIcons/R1Icon");
			break;
		case "r2":
			roomIcon = Utility.CreateObject("RoomIcons/R2Icon");
			break;
		case "r3":
			roomIcon = Utility.CreateObject("RoomIcons/R3Icon");
			break;
		case "r4":
			roomIcon = Utility.CreateObject("RoomIcons/R4Icon");
			break;
		case "r5":
			roomIcon = Utility.CreateObject("RoomIcons/R5Icon");
			break;
		case "r6":
			roomIcon = Utility.CreateObject("RoomIcons/R6Icon");
			break;
		case "r7":
			roomIcon = Utility.CreateObject("RoomIcons/R7Icon");
			break;
		default:
			roomIcon = Utility.CreateObject("RoomIcons/R1Icon");
			break;
		}
		// The icon is parented to the panel, so it is destroyed with it; scale and pose are set
		// after parenting so they are local to the panel.
		if (roomIcon) {
			roomIcon.transform.parent = transform;
			roomIcon.transform.localScale = Vector3.one;
			roomIcon.transform.localPosition = iconPosition;
			roomIcon.transform.localRotation = Quaternion.AngleAxis(iconRotationZ, Vector3.forward);
		}
	}
	
	private void setCurTimeText(int time)
	{
		string timeTemplate = Localizator.getText("static_current_time"); //Current time: %time%
		// %time% is replaced with the time formatted by Utility.getHMSString.
		timeTemplate = TextUtils.replaceVars(timeTemplate, "%time%", Utility.getHMSString(time));
		timeText.Text = timeTemplate;
	}
	
	private void setMinTimeText(string room_id, RoomModeState mode, int time)
	{
		// A new record is stored and shown in red. Otherwise any existing record is shown;
		// int.MaxValue from getMinTime means there is no record, so the text is cleared.
		if (PlayerRoomsAPI.isMinTime(room_id, mode, time)) {
			PlayerRoomsAPI.setMinTime(room_id, mode, time);
			string minTimeTemplate = Localizator.getText("static_record_time");
			minTimeTemplate = TextUtils.replaceVars(minTimeTemplate, "%time%", Utility.getHMSString(time));
			minTimeText.Text = minTimeTemplate;
			minTimeText.SetColor(Color.red);
		} else {
			if (PlayerRoomsAPI.getMinTime(room_id, mode) != int.MaxValue) {
				string minTimeTemplate = Localizator.getText("static_record_time");
				minTimeTemplate = TextUtils.replaceVars(minTimeTemplate, "%time%", Utility.getHMSString(PlayerRoomsAPI.getMinTime(room_id, mode)));
				minTimeText.Text = minTimeTemplate;
			} else {
				minTimeText.Text = string.Empty;
			}
		}
	}
	
	private void OkButtonClickHandler(IUIObject obj)
	{
		// The tutorial stage advances first: SEARCH_IN_LIVINGROOM moves to SHOW_TUTORIAL7_WINDOW,
		// and SEARCH_IN_BUTLERS_ROOM marks quest G00-4 complete but not rewarded.
		if (TutorialController.TutorialEnabled()) {
			if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.SEARCH_IN_LIVINGROOM) {
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_TUTORIAL7_WINDOW);
			}
			if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.SEARCH_IN_BUTLERS_ROOM) {
				PlayerQuestAPI.setQuestCompleteButNotRewarded("G00-4");
				Singleton<TutorialController>.GetSingleton().SetStage(TutorialStages.SHOW_QUEST_COMPLETED_ICONS);
			}
		}
		if (needGeneratedObjects != null) {
			foreach (InventoryObjectInfo oi in needGeneratedObjects) {
				GameObject objPrefab = oi.GetGamePrefab();
				// Each item spawns 3 units along z from the panel and, when it has a renderer, is
				// tinted to half brightness.
				GameObject instance = (GameObject)Instantiate(objPrefab, new Vector3(transform.position.x, transform.position.y, transform.position.z -3f), Quaternion.identity);
				if (instance.renderer) {
					instance.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
				}
				if (oi.ObjectType == InventoryObjectType.CollectionsItem) {
					// collections need handwork
					BoxCollider bc = instance.AddComponent<BoxCollider>();
					SpriteBase sb = instance.GetComponent<SpriteBase>();
					// The collider gets twice the sprite's width and height; for example, a 40 by
					// 30 sprite gets an 80 by 60 collider. The TapReceiver and CollectionObject
					// added next let the item react to taps.
					Vector3 halfSizes = new Vector3(sb.width, sb.height, 0f);
					bc.size = 2*halfSizes;
					instance.AddComponent<TapReceiver>();
					CollectionObject co = instance.AddComponent<CollectionObject>();
					co.StartObject(oi);
				}
				
				// Each item flies in a three-keyframe arc from the panel to a random point near
				// the room's map position.
				Vector3 endPos = LockRoom.GetLockRoomPosition(GS.currentEnterWindowInfo.RoomId);
				Vector3[] positions = GenerateAnimPositionsForGeneratedItems(instance.transform.position, endPos);
				Vector3[] scales = GenerateAnimScalesForGeneratedItems();
				float[] times = GenerateAnimTimesForGeneratedItems();
				AnimationController.Instance.MoveAndScaleBySequence(instance.transform, positions, scales, times, null);
			}
		}
			
		if (GS.currentRoomResult.resultState == RoomResultState.Success) {
			// One weapon is picked uniformly by index and emitted with its weapProb as the chance;
			// for example, weapProb 0.25 emits it on about a quarter of successes.
			int weaponPos = GS.rndGen.Next() % GS.resourceParser.Weapons.Count;
			InventoryObjectInfo weaponObjInfo = GS.resourceParser.Weapons[weaponPos];
			if (weaponObjInfo.weapProb >= Random.value) {
				Singleton<EffectsController>.GetSingleton().EmitWeapon(weaponObjInfo.PrefabId, Vector3.zero);
			}
			PlayerQuestAPI.emitQuestObjects(new Vector3(transform.position.x, transform.position.y, transform.position.z -3f));
			PlayerQuestAPI.setGenericQuestsToComplete();
		}

		if (GS.currentRoomResult.resultState == RoomResultState.Success &&
			Singleton<EffectsController>.GetSingleton())
		{
			Singleton<EffectsController>.GetSingleton().EmitExp(transform.position - Vector3.forward, GS.currentEnterWindowInfo.ResultExpValue, 5);
			Singleton<EffectsController>.GetSingleton().EmitMoney(transform.position - Vector3.forward, GS.currentEnterWindowInfo.ResultMoneyValue, 5);
		}
		
		// Room variables are reset and the panel destroyed only after the dismiss transition ends,
		// so the GS values read in this method stay valid until then.
		GetComponent<UIPanel>().AddTempTransitionDelegate(
			delegate (UIPanelBase p, EZTransition t)
			{
				GS.ResetRoomsVariables();
				Destroy(gameObject);
			}
		);
		if (Utility.ExistActiveDialog)
		{
			Utility.DisableActiveDialog();
		}
		GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	}

	private void AddItemsToList()
	{

		// A tutorial living-room search gets every findable item without a roll and skips the
		// scroll and reposition.
		if (TutorialController.TutorialEnabled() && Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.SEARCH_IN_LIVINGROOM) { // tutorial
			needGeneratedObjects = GS.currentEnterWindowInfo.YouCanFindObjects;
			if (needGeneratedObjects.Count > 0) {
				for (int i=0; i<needGeneratedObjects.Count; ++i) {
					foundedItemsList.CreateItem(needGeneratedObjects[i].GetListItemPrefab());
	            }
			}
		} else {// regular mode
			// Regular rooms roll each item independently against its probability plus bonus. Room
			// r8 gets its whole list without rolling.
			if (GameState.getLastRoomId() != "r8") {
				needGeneratedObjects = new List<InventoryObjectInfo>();
				for (int i = 0; i < GS.currentEnterWindowInfo.YouCanFindObjects.Count; ++i) {
					InventoryObjectInfo info = GS.currentEnterWindowInfo.YouCanFindObjects[i];
					// Example: probability 0.3 with a 0.1 bonus gives 0.4, so a roll of 0.35 adds
					// the item and a roll of 0.45 does not.
					float probRandom = Random.value;
					float itemProb = info.Probability;
					UpdateCollectionItemProbabilityByBonuses(ref itemProb);
					bool addCondition = probRandom < itemProb;
					if (addCondition) {
						needGeneratedObjects.Add(info);
					}
				}
			} else {
				needGeneratedObjects = GS.currentEnterWindowInfo.YouCanFindObjects;
			}
			
			if (needGeneratedObjects.Count > 0) {
				for (int i=0; i<needGeneratedObjects.Count; ++i) {
					foundedItemsList.CreateItem(needGeneratedObjects[i].GetListItemPrefab());
	            }
			}
			foundedItemsList.ScrollListTo(0f);
	        foundedItemsList.RepositionItems();
		}
	}

	public void UpdateCollectionItemProbabilityByBonuses (ref float p)
	{
		// The bonus is added and the sum clamped to [0,1]; for example, 0.95 plus 0.1 becomes 1.
		p = p + GamePlay.getBonusCollectionProbability ();
		p = Mathf.Clamp01 (p);
	}
	
	public Vector3[] GenerateAnimPositionsForGeneratedItems(Vector3 startPos, Vector3 endPos)
	{
		// The target is offset by Utility.GetRandomInRange2d with bounds -100 and 100. The arc's
		// peak is the midpoint raised 200 units: a start at (0,0) and an end at (400,0) give a
		// peak at (200,200). All three points use the start z.
		endPos = endPos + Utility.GetRandomInRange2d(-100.0f, 100.0f);
		endPos = new Vector3(endPos.x, endPos.y, -2.0f);
		Vector3 middlePoint = 0.5f * (startPos + endPos) + 200.0f * Vector3.up;
		middlePoint = new Vector3(middlePoint.x, middlePoint.y, startPos.z);
		Vector3 endPoint = new Vector3(endPos.x, endPos.y, startPos.z);
		return new Vector3[] { startPos, middlePoint, endPoint };
	}
	
	public Vector3[] GenerateAnimScalesForGeneratedItems()
	{
		Vector3 startScale = Vector3.one;
		// The item grows to 1.6 at the peak of the arc and returns to normal size on landing.
		Vector3 middleScale = new Vector3(1.6f, 1.6f, 1f);
		Vector3 endScale = Vector3.one;
		return new Vector3[] { startScale, middleScale, endScale };
	}
	
	public float[] GenerateAnimTimesForGeneratedItems()
	{
		// One keyframe time for each position and scale: the item reaches the peak at 0.6 and
		// lands at 0.9.
		return new float[] { 0f, 0.6f, 0.9f };
	}
}
