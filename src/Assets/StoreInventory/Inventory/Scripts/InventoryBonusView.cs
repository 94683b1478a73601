/*
 * Shows one owned bonus in an inventory slot. Init clears the slot, fills in the name and owned
 * count, and spawns the item's game prefab. When the player owns at least one, it also adds a use
 * button, and it hooks Tap to show a hint. Using a bonus takes one from the inventory, starts it
 * through PlayerBonusAPI, saves locally and reloads InventoryBonusesTab so the slots show the new
 * counts. Reset destroys the spawned objects and clears the tap action, which is the state an
 * empty slot is left in.
 */
using UnityEngine;
using System;

/// <summary>
/// Пример обработки инвентаря без использования классов InventoryObjectList и InventoryObject
/// </summary>
[AddComponentMenu("FC/Views/Inventory Bonuses View")]
public class InventoryBonusView : MonoBehaviour
{
	public SpriteText itemName;
	public SpriteText itemCount;
	
	[HideInInspector]
	public GameObject itemView;

	[HideInInspector]
	public GameObject useButtonInstance;
	
	public InventoryObjectInfo objectInfo;

	/// <summary>
	/// These are local offsets inside this slot for the spawned item prefab and the use button, and
	/// OnDrawGizmos marks both in the Scene view.
	/// </summary>
	private Vector3 localViewPosition = new Vector3(0f, 0f, -0.4f);
	private Vector3 localUseButtonPosition = new Vector3(0f, -70f, -0.2f);

	//==========================================================================================
	public void Init(InventoryObjectInfo info)
	{
		// Clearing first destroys the prefab and button from any previous item, so repeated Init
		// calls on the same slot do not stack objects.
		Reset();

		// This must be set before UpdateButton and CreateEnergyView, which both read objectInfo.
		objectInfo = info;

		itemName.Text = info.getNameLoc();
		itemCount.Text = GS.UserInfo.GetItemsCount(info.PrefabId).ToString();

		UpdateButton();

		itemView = CreateEnergyView();
		// Blanks the first SpriteText found in the spawned prefab's hierarchy.
		itemView.GetComponentInChildren<SpriteText>().Text = string.Empty;

        GetComponent<TapReceiver>().tapAction = new TapAction(Tap);
	}

    //=================================================================
    public void Tap(Vector2 pos)
    {
        //== проверяем на попадание тапа в объект, открытие модальных панелей
        if (Utility.MCObjName(pos) == gameObject.name && objectInfo != null && !Utility.ExistModalDialog)
        {
            // The hint's x follows the tap point in world space. Its y is the slot's centre plus
            // half its height plus 89, so a slot at y 0 with height 100 gives 0 + 50 + 89 = 139.
            var _p3 = Camera.main.ScreenToWorldPoint(pos);
            float _x = _p3.x;
            float _y = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89;
            float _z = -50;
            Vector3 _hintPosition = new Vector3(_x, _y, _z);

			string _description = objectInfo.getBonusDescriptionLoc() + "\n\n" + Localizator.getText("duration_text") + " " + objectInfo.BonusTime + " " + Localizator.getText("min_text");
			HintWindow.Show(objectInfo.getNameLoc(), _description, _hintPosition);
        }
    } 

	//==========================================================================================
	public void Reset()
	{
		itemName.Text = string.Empty;
		itemCount.Text = string.Empty;

		if(itemView)
		{
			UnityEngine.Object.Destroy(itemView);
			itemView = null;
		}

		if(useButtonInstance)
		{
			UnityEngine.Object.Destroy(useButtonInstance);
			useButtonInstance = null;
		}

        // With objectInfo null and the tap action cleared, an empty slot neither reacts to taps
        // nor shows a hint.
        objectInfo = null;

        GetComponent<TapReceiver>().tapAction = null;
	}

	//==========================================================================================
	private void UpdateButton()
	{
		// No use button is created while the owned count is zero.
		if(GS.UserInfo != null && GS.UserInfo.GetItemsCount(objectInfo.PrefabId) > 0)
		{
			useButtonInstance = CreateUseButton();

			useButtonInstance.GetComponent<UIButton>().SetValueChangedDelegate(delegate(IUIObject o1)
			{
				// This is checked again at click time because the inventory may have changed since
				// the button was created.
				if(GS.UserInfo.ContainsInventoryItem(objectInfo.PrefabId))
				{
                    if (SoundController.Instance) SoundController.Instance.UseBonus();
					// One item is removed before the bonus is started, and LocalSaver.save then
					// stores both changes.
					GS.UserInfo.ModifyInventoryItemCount(objectInfo.PrefabId, -1);
					PlayerBonusAPI.addBonus(objectInfo.PrefabId);
					LocalSaver.save();
	
					// The reload runs last so the rebuilt slots read the decremented count; the
					// rebuild resets this view, which destroys this button as well.
					InventoryBonusesTab.Instance.LoadCurrent();
				}
			});
		}
	}
	
	//==========================================================================================
	private GameObject CreateEnergyView()
	{
		if(objectInfo != null)
		{
			var _objectPrefab = objectInfo.GetGamePrefab();
	
			var _objectInstance = UnityEngine.Object.Instantiate(_objectPrefab) as GameObject;
			_objectInstance.transform.parent = transform;
			_objectInstance.transform.localPosition = localViewPosition;
			_objectInstance.transform.localScale = Vector3.one;

			return _objectInstance;
		}
		
		return null;
	}

	//==========================================================================================
	private GameObject CreateUseButton()
	{
		var _buttonPrefab = (GameObject)Resources.Load("UniversalGreenButtonWithText", typeof(GameObject));

		var _buttonInstance = Utility.CreateObject(_buttonPrefab);

		_buttonInstance.transform.parent = transform;
		_buttonInstance.transform.localPosition = localUseButtonPosition;
		// Assigning the parent keeps the world scale, so the local scale is set back to one to
		// match the slot.
		_buttonInstance.transform.localScale = Vector3.one;

        _buttonInstance.GetComponent<UIButton>().Text = Localizator.getText("all_use_button");
		return _buttonInstance;
	}

	//==========================================================================================
	private void OnDrawGizmos()
	{
		// These gizmos are editor-only: a green cube marks where the item prefab spawns and a red
		// cube marks where the use button spawns.
		Gizmos.color = Color.green;
		var _viewPosition = transform.TransformPoint(localViewPosition);
		Gizmos.DrawCube(_viewPosition, Vector3.one * 3f);
		
		Gizmos.color = Color.red;
		var _useButtonPosition = transform.TransformPoint(localUseButtonPosition);
		Gizmos.DrawCube(_useButtonPosition, Vector3.one * 3f);
	}
}
