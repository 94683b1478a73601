/*
 * Pages the player's weapons through six InventoryWeaponsView slots at six per page, using
 * GS.UserInfo.GetWeaponsCount() for the page count and GS.UserInfo.GetWeapons() for the items.
 * LoadNext and LoadPrev step currentPage with wrap-around. LoadPage clamps only its own copy of
 * the page number, clears all six slots and fills those the page has weapons for.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Panel that shows weapons in inventory
/// </summary>
public class InventoryWeaponsPanel : MonoBehaviour
{
	public InventoryWeaponsView v00;
	public InventoryWeaponsView v01;
	public InventoryWeaponsView v02;
	public InventoryWeaponsView v10;
	public InventoryWeaponsView v11;
	public InventoryWeaponsView v12;

	public UIButton nextButton;
	public UIButton prevButton;
	private int currentPage = 0;
	//==========================================================================================
	public void OnVisible()
	{
		if(gameObject.active)
		{
		}
	}
	
	//==========================================================================================
	public InventoryWeaponsView[] ViewArray
	{
		// A new array is built on each read, and slot k of a page shows item page*6+k.
		get { return new InventoryWeaponsView[] {v00, v01, v02,v10, v11, v12}; }
	}

	//==========================================================================================
	private void ResetAll()
	{
		var _views = ViewArray;
		for (int _i = 0; _i < _views.Length; _i++)
        {
            _views[_i].ResetWeapon();
		}
	}

	private int GetWeaponCount()
	{
		if(GS.UserInfo == null) return 0;
		return GS.UserInfo.GetWeaponsCount();
	}
    
	private int NumberPages{
		get{
			var _number = GetWeaponCount();
			// Ceiling of count/6: 5 weapons give 5/6 + 1 = 1 page, and none give 0.
			if(_number % 6 == 0)
				return _number/6;
			else
				return _number/6 + 1;
		}
	} 

	private int ClampPage(int page) {

		// The clamped value is returned without changing currentPage; with zero pages it goes to
		// -1 and then 0.
		if(page >= NumberPages)
			page = NumberPages - 1;
		if(page < 0)
			page = 0;
		
		return page;
	}
	
	public void LoadPage(int page) {
		if(GS.UserInfo == null)
			return;
		page = ClampPage(page);
		
		List<InventoryItem> _items = GS.UserInfo.GetWeapons();
		
		var _views = ViewArray;
		// Every slot is reset before filling, so slots past the end of the list stay empty.
		ResetAll();
		// Page 1 of 8 weapons runs i = 6..7 into slots 0 and 1.
		for (int _i = page*6; _i < Math.Min((page+1)*6, _items.Count); _i++) {
			_views[_i - page*6].Setup(_items[_i].objectInfo);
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
		// With no weapons this sets currentPage to -1, and LoadPage then shows page 0 through
		// ClampPage.
		if(currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadCurrent(){
		LoadPage(currentPage);
	}

	//==========================================================================================
	private void OnEnable()
	{
		LoadCurrent();
		nextButton.SetValueChangedDelegate(nb => { LoadNext(); });
		prevButton.SetValueChangedDelegate(pb => { LoadPrev(); });
	}
}
