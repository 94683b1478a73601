/*
 * Shows one consumable in an inventory slot. Init clears the slot, fills in the name and owned
 * count, adds a use button when at least one is owned, spawns the item's game prefab and hooks
 * Tap. A tap passes only when MCObjName at the tap position equals this object's name, the slot
 * holds an item and no modal dialog is open; it then shows a hint above the slot. Using an item
 * adds its ConsumableValue as energy, removes one, saves and reloads InventoryEnergyTab.
 */
using UnityEngine;
using System;

/// <summary>
/// Представление энергии на клиенте.
/// </summary>
[AddComponentMenu("FC/Views/Inventory Energy View")]
public class InventoryEnergyView : MonoBehaviour
{
	public SpriteText itemName;
	public SpriteText itemCount;
	
	[HideInInspector]
	public GameObject itemView;
	
	[HideInInspector]
	public GameObject useButtonInstance;
	
	public InventoryObjectInfo objectInfo;
	
	/// <summary>
	/// These are local offsets for the spawned prefab and the use button inside this slot.
	/// </summary>
	private Vector3 localViewPosition = new Vector3(0f, 0f, -0.4f);
	private Vector3 localUseButtonPosition = new Vector3(0f, -70f, -0.2f);

	//==========================================================================================
	public void Init(InventoryObjectInfo info)
	{
		// Clearing first destroys any prefab and button left from a previous item in this slot.
		Reset();
		
		// This must be set before UpdateButton and CreateEnergyView, which both read objectInfo.
		objectInfo = info;
		
		itemName.Text = info.getNameLoc();
		itemCount.Text = GS.UserInfo.GetItemsCount(info.PrefabId).ToString();
		
		UpdateButton();
		
		itemView = CreateEnergyView();

        GetComponent<TapReceiver>().tapAction = new TapAction(Tap);	
    }

    //==========================================================================================
    public void Reset()
    {
        itemName.Text = string.Empty;
        itemCount.Text = string.Empty;

        if (itemView)
        {
            UnityEngine.Object.Destroy(itemView);
            itemView = null;
        }

        if (useButtonInstance)
        {
            UnityEngine.Object.Destroy(useButtonInstance);
            useButtonInstance = null;
        }

        objectInfo = null;
       
        // An empty slot keeps no tap action, so taps on it do nothing.
        GetComponent<TapReceiver>().tapAction = null;
    }

    //=================================================================
    private void Tap(Vector2 pos)
    {
        //== проверяем на попадание тапа в объект, открытие модальных панелей
        if (Utility.MCObjName(pos) == gameObject.name && objectInfo != null && !Utility.ExistModalDialog)
        {
            // The hint's x comes from the slot's own position rather than the tap point, and y is
            // the slot's centre plus half its height plus 89.
            float _x = transform.position.x;
            float _y = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89;
            float _z = -50;
            var _ss = objectInfo.getConsumableDescriptionLoc();
            Vector3 _hintPosition = new Vector3(_x, _y, _z);
            HintWindow.Show(objectInfo.getNameLoc(), _ss, _hintPosition);                       
        }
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
				// The count is read again at click time because it may have dropped since the
				// button was made.
				if(GS.UserInfo.GetItemsCount(objectInfo.PrefabId) > 0)
				{
					// Energy is added before the count drops, and LocalSaver.save then stores both
					// changes.
					GS.Player.AddEnergy(objectInfo.ConsumableValue);
					GS.UserInfo.ModifyInventoryItemCount(objectInfo.PrefabId, -1);
					LocalSaver.save();
	
					// The reload runs last so the rebuilt slots and buttons reflect the new count;
					// it also resets this view and destroys this button.
					InventoryEnergyTab.Instance.LoadCurrent();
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
}
