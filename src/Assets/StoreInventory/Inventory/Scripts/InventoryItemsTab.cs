/*
 * Pages the player's tools through six InventoryItemsView slots at six per page. A lazily found
 * static Instance is exposed for other code. The page count comes from scanning
 * GS.UserInfo.InventoryItems for items of type Tools, while the slots are filled from
 * GS.UserInfo.GetTools(). currentPage is clamped inside LoadPage, and the arrow buttons wrap
 * around.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Item tab.
/// </summary>
public class InventoryItemsTab : MonoBehaviour
{
	public InventoryItemsView v00;
	public InventoryItemsView v01;
	public InventoryItemsView v02;
	
	public InventoryItemsView v10;
	public InventoryItemsView v11;
	public InventoryItemsView v12;

	public UIButton nextButton;
	public UIButton prevButton;
	public int currentPage = 0;
	//===========================================================================
	public InventoryItemsView[] ViewArray
	{
		// A new array is built on each read, and slot k of a page shows item 6*page+k.
		get { return new InventoryItemsView[] {v00, v01, v02,v10, v11, v12}; }
	}
	
	//===========================================================================
	public void OnVisible()
	{
		if(gameObject.active)
		{
		}
	}
	
	//===========================================================================
	private int GetItemsCount()
	{
		if(GS.UserInfo == null) return 0;
		int _count = 0;
		foreach (InventoryItem _item in GS.UserInfo.InventoryItems) 
		{
			if(_item.objectInfo.ObjectType == InventoryObjectType.Tools)
			{
				_count++;
			}
		}
		
		return _count;
	}
	   
	public int NumberPages{
		get{
			var _items = GetItemsCount();
			// Ceiling of count/6: 13 tools give 13/6 + 1 = 3 pages, and none give 0.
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
		// The argument is replaced by the clamped currentPage, so LoadCurrent needs no clamp of
		// its own.
		page = currentPage;
		ResetViews();
		List<InventoryItem> _items = GS.UserInfo.GetTools();
		
		InventoryItemsView[] _views = ViewArray;
		// Page 2 of 13 tools runs i from 12 to 12, filling slot 0 only.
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
		// With no tools this gives -1, which LoadPage clamps back to 0.
		if(currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadCurrent(){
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
	private static InventoryItemsTab _inst;
	/// <summary>
	/// Экземпляр класса InventoryItemsTab
	/// </summary>
	public static InventoryItemsTab Instance
	{
		get
		{
			// Unity's bool check is also false for a destroyed object, so the lookup repeats if
			// the cached tab is gone.
			if(!_inst)
				_inst = GS.FindObj<InventoryItemsTab>();
			return _inst;
		}
	}
}
