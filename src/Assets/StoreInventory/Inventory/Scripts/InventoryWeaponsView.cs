/*
 * Shows one owned weapon in an inventory slot. Setup clears the slot and, only when GS.UserInfo
 * exists, spawns the weapon's game prefab, fills in the name and the count taken from
 * GetInventoryItem, and hooks Tap. A tap that lands on this object while no modal dialog is open
 * shows a hint with the weapon description above the slot. ResetWeapon destroys the prefab and
 * clears the tap action.
 */
using UnityEngine;
using System;

[AddComponentMenu("FC/Views/Inventory Weapons View")]
public class InventoryWeaponsView : MonoBehaviour
{
	public SpriteText nameText;
	public SpriteText countText;
	
	private GameObject view;
	private InventoryObjectInfo objectInfo;
	
	/// <summary>
	/// This is the local offset inside the slot where the weapon prefab is placed.
	/// </summary>
	Vector3 localViewPosition = new Vector3(0f,0f,-0.2f);
	
	//==========================================================================================
	public void ResetWeapon()
	{
		nameText.Text = string.Empty;
		countText.Text = string.Empty;
		
		if(view)
		{
			UnityEngine.Object.Destroy(view);
			view = null;
		}
		
		objectInfo = null;

        GetComponent<TapReceiver>().tapAction = null;
	}

	//==========================================================================================
	public void Setup(InventoryObjectInfo info)
	{
		// Clearing first destroys any prefab from a previous weapon in this slot.
		ResetWeapon();
		
		// Without GS.UserInfo the slot stays in its cleared state.
		if(GS.UserInfo != null)
		{
			// This must be set before GetView, which returns null while objectInfo is null.
			objectInfo = info;

			view = GetView();
			
			nameText.Text = objectInfo.getNameLoc();
			countText.Text = GS.UserInfo.GetInventoryItem(objectInfo.PrefabId).Count.ToString();

            GetComponent<TapReceiver>().tapAction = new TapAction(Tap);
        }
	}
	
	//==========================================================================================
	private GameObject GetView()
	{
		if(objectInfo != null)
		{
			var _objectPrefab = objectInfo.GetGamePrefab();
	
			var _objectInstance = UnityEngine.Object.Instantiate(_objectPrefab) as GameObject;
			_objectInstance.transform.parent = transform;
			_objectInstance.transform.localPosition = localViewPosition;
			// Assigning the parent keeps the world scale, so the local scale is set back to one to
			// match the slot.
			_objectInstance.transform.localScale = Vector3.one;
			
			return _objectInstance;
		}
		
		return null;
	}

    //==========================================================================================
    private void Tap(Vector2 pos)
    {
        //== проверяем на попадание тапа в объект, открытие модальных панелей
        if (Utility.MCObjName(pos) == gameObject.name && objectInfo != null && !Utility.ExistModalDialog)
        {
            float _x = transform.position.x;
            // The hint's y is the slot's centre plus half its height plus 89, and its x is the
            // slot's own x.
            float _y = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89;
            float _z = -50;
            Vector3 _hintPosition = new Vector3(_x, _y, _z);
            var _ss = objectInfo.getWeaponDescriptionLoc();
            HintWindow.Show(objectInfo.getNameLoc(), _ss, _hintPosition);                       
        }
    }
}
