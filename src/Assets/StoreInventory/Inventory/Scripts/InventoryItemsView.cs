/*
 * Shows one tool in an inventory slot, with no use button. Init clears the slot, fills in the name
 * and owned count, spawns the tool's game prefab under this slot and hooks Tap. On a tap that
 * lands on this object while no modal dialog is open, a hint with the tool description appears
 * above the slot. Reset destroys the spawned prefab and clears the tap action.
 */
using UnityEngine;

/// <summary>
/// Представление инструмента на клиенте.
/// </summary>
[AddComponentMenu("FC/Views/Inventory Tool View")]
public class InventoryItemsView : MonoBehaviour
{
	public SpriteText itemName;
	public SpriteText itemCount;
	
	[HideInInspector]
	public GameObject itemView;
	
	public InventoryObjectInfo objectInfo;
	
	private Vector3 localViewPosition = new Vector3(0f, 0f, -0.4f);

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
		
		objectInfo = null;
		
		GetComponent<TapReceiver>().tapAction = null;
	}
	
	//==========================================================================================
	public void Init(InventoryObjectInfo info)
	{
		// Clearing first destroys any prefab left from a previous tool in this slot.
		Reset();
		
		// This must be set before CreateItemView, which returns null while objectInfo is null.
		objectInfo = info;
		
		itemName.Text = info.getNameLoc();
		itemCount.Text = GS.UserInfo.GetItemsCount(info.PrefabId).ToString();
		
		itemView = CreateItemView();

        GetComponent<TapReceiver>().tapAction = new TapAction(Tap);
    }

    //==========================================================================================
    private void Tap(Vector2 pos)
    {
        //== проверяем на попадание тапа в объект, открытие модальных панелей
        if (Utility.MCObjName(pos) == gameObject.name && objectInfo != null && !Utility.ExistModalDialog)
        {
            float _x = transform.position.x;
            // The hint's y is the slot's centre plus half its height plus 89, so a slot at y 10
            // with height 120 gives 10 + 60 + 89 = 159.
            float _y = transform.position.y + GetComponent<SpriteBase>().height * 0.5f + 89;
            float _z = -50;
            
            Vector3 _hintPosition = new Vector3(_x, _y, _z);
            var _ss = objectInfo.getToolDescriptionLoc();
            HintWindow.Show(objectInfo.getNameLoc(), _ss, _hintPosition);           
        }
    }

	//==========================================================================================
	private GameObject CreateItemView()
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
}
