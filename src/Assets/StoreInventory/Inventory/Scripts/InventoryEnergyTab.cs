/*
 * Pages the player's consumable items through six InventoryEnergyView slots at six per page. A
 * lazily found static Instance lets a view reload the tab after energy is used. The page count
 * comes from scanning GS.UserInfo.InventoryItems for items of type ConsumableItems, while the
 * slots are filled from GS.UserInfo.ConsumableItems. currentPage is clamped before every load, and
 * the arrow buttons wrap around.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item tab.
/// </summary>
public class InventoryEnergyTab : MonoBehaviour
{
	public InventoryEnergyView v00;
	public InventoryEnergyView v01;
	public InventoryEnergyView v02;
	
	public InventoryEnergyView v10;
	public InventoryEnergyView v11;
	public InventoryEnergyView v12;

	public UIButton nextButton;
	public UIButton prevButton;
	public int currentPage = 0;
	//===========================================================================
	public void OnVisible()
	{
		if(gameObject.active)
		{
		}
	}
	
	//===========================================================================
	public InventoryEnergyView[] ViewArray
	{
		// A new array is built on each read, and slot k of a page shows item 6*page+k.
		get { return new InventoryEnergyView[] {v00, v01, v02,v10, v11, v12}; }
	}

	private int GetConsumableCount()
	{
		if(GS.UserInfo == null) return 0;
		int _count = 0;
		foreach (InventoryItem _item in GS.UserInfo.InventoryItems) 
		{
			// Items whose objectInfo is null are not counted.
			if(_item.objectInfo != null && _item.objectInfo.ObjectType == InventoryObjectType.ConsumableItems)
			{
				_count++;
			}
		}

		return _count;
	}
    
	public int NumberPages{
		get{
			var _items = GetConsumableCount();
			// Ceiling of count/6: 6 items give exactly 1 page, and 8 give 8/6 + 1 = 2.
			if(_items % 6 == 0)
				return _items/6;
			else
				return _items/6 + 1;
		}
	} 

	public void LoadPage(int page){
		if(GS.UserInfo == null)
			return;
		UpdateCurrentPageIndex();
		// The argument is replaced by the clamped currentPage, so every caller ends up showing
		// currentPage.
		page = currentPage;
		ResetViews();
		List<InventoryItem> _items = GS.UserInfo.ConsumableItems;
        
		InventoryEnergyView[] _views = ViewArray;
		// Page 1 of 8 items runs i = 6..7 into slots 0 and 1, and the other four stay reset.
		for (int _i = 6*page; _i < Math.Min(6*(page+1), _items.Count); _i++) {
			_views[_i - 6*page].Init(_items[_i].objectInfo);
		}
	}

	public void LoadNext(){
		currentPage ++;
		if(currentPage >= NumberPages)
			currentPage = 0;
		LoadPage(currentPage);
	}

	public void LoadPrev(){
		currentPage --;
		// With no consumables this gives -1, which LoadPage clamps back to 0.
		if(currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadCurrent(){
		UpdateCurrentPageIndex();
		LoadPage(currentPage);
	}

	
	public void ResetViews()
	{
		var _views = ViewArray;
		for (int _i = 0; _i < _views.Length; _i++)
        {
            _views[_i].Reset();
		}
	}

	private void UpdateCurrentPageIndex()
	{
		// With zero pages currentPage becomes -1 here and then 0 below.
		if(currentPage >= NumberPages)
			currentPage = NumberPages - 1;
		if(currentPage < 0)
			currentPage = 0;
	}
	
	//==========================================================================================
	private void OnEnable()
	{
		LoadCurrent();
		nextButton.SetValueChangedDelegate(n => {LoadNext();});
		prevButton.SetValueChangedDelegate(p => {LoadPrev();});
	}

	//==========================================================================================
	private static InventoryEnergyTab _inst;
	/// <summary>
	/// Экземпляр класса InventoryEnergyTab
	/// </summary>
	public static InventoryEnergyTab Instance
	{
		get
		{
			// Unity's bool check is also false for a destroyed object, so the lookup repeats if
			// the cached tab is gone.
			if(!_inst)
				_inst = GS.FindObj<InventoryEnergyTab>();
			return InventoryEnergyTab._inst;
		}
	}
}
