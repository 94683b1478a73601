/*
 * Pages the player's owned bonuses through six InventoryBonusView slots at six per page. A lazily
 * found static Instance lets the views refresh this tab after a bonus is used. The page count
 * comes from scanning GS.UserInfo.InventoryItems for items of type Bonuses, while the slots are
 * filled from GS.UserInfo.BonusItems. currentPage is clamped before every load, and next and
 * previous wrap around.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item tab.
/// </summary>
public class InventoryBonusesTab : MonoBehaviour
{
	public InventoryBonusView v00;
	public InventoryBonusView v01;
	public InventoryBonusView v02;
	
	public InventoryBonusView v10;
	public InventoryBonusView v11;
	public InventoryBonusView v12;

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
	public InventoryBonusView[] ViewArray
	{
		// A new array is built on each read, and slot k of a page shows item 6*page+k.
		get { return new InventoryBonusView[] {v00, v01, v02,v10, v11, v12}; }
	}

	private int GetBonusCount()
	{
		if(GS.UserInfo == null) return 0;
		int _count = 0;
		foreach (InventoryItem _item in GS.UserInfo.InventoryItems) 
		{
			if(_item.objectInfo.ObjectType == InventoryObjectType.Bonuses)
			{
				_count++;
			}
		}
		
		return _count;
	}
	   
	public int NumberPages{
		get{
			var _items = GetBonusCount();
			// Ceiling of count/6: 7 bonuses give 7/6 + 1 = 2 pages, and none give 0.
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
		// The argument is replaced by the clamped currentPage, so if the item count shrinks the
		// tab falls back to the new last page.
		page = currentPage;
		ResetViews();
		List<InventoryItem> _items = GS.UserInfo.BonusItems;
		
		InventoryBonusView[] _views = ViewArray;
		// Page 1 of 7 bonuses runs i from 6 to 6, filling only slot 0.
		for (int _i = 6*page; _i < Math.Min(6*(page+1), _items.Count); _i++) {
			_views[_i - 6*page].Init(_items[_i].objectInfo);
		}
	}

	public void LoadNext(){
		currentPage ++;
		// Wraps from the last page back to the first.
		if(currentPage >= NumberPages)
			currentPage = 0;
		LoadPage(currentPage);
	}

	public void LoadPrev(){
		currentPage --;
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
	private static InventoryBonusesTab _inst;
	/// <summary>
	/// Экземпляр класса InventoryBonusesTab
	/// </summary>
	public static InventoryBonusesTab Instance
	{
		get
		{
			// Unity's bool check on an object is also false once that object is destroyed, so the
			// lookup repeats if the cached tab is gone.
			if(!_inst)
				_inst = GS.FindObj<InventoryBonusesTab>();
			return InventoryBonusesTab._inst;
		}
	}
}
