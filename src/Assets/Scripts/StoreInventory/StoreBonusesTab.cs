/*
 * Pages the store's bonus catalogue, GS.resourceParser.BonusesItems, through six MStoreBonusView
 * slots at six items per page. currentPage is the only paging state. LoadNext and LoadPrev step it
 * with wrap-around, and LoadPage clamps it, clears every slot and fills only the slots the page
 * has items for. OnEnable wires the arrow buttons and shows the current page.
 */
using UnityEngine;
using System;

/// <summary>
/// Tab that shows bonuses in store
/// </summary>
public class MStoreBonusTab : MonoBehaviour
{
	public MStoreBonusView v00;
	public MStoreBonusView v01;
	public MStoreBonusView v02;
	
	public MStoreBonusView v10;
	public MStoreBonusView v11;
	public MStoreBonusView v12;

	public UIButton nextButton;
	public UIButton prevButton;
	private int currentPage = 0;
	//==========================================================================================
	public MStoreBonusView[] ViewArray
	{
		// A new array is built on each read, and slot k of a page shows item page*6+k.
		get { return new MStoreBonusView[] {v00, v01, v02,v10, v11, v12}; }
	}
	  
	public int GetBonusItemsCount()
	{
		if(GS.resourceParser == null || GS.resourceParser.BonusesItems == null) return 0;
		return GS.resourceParser.BonusesItems.Count;
	} 

	//==========================================================================================
	public void ResetAll()
	{
		var _views = ViewArray;
		
		for (int _i = 0; _i < _views.Length; _i++)
			_views[_i].ResetBonus();
	}

	public int NumberPages{
		get{
			// Ceiling of count/6: 13 items give 13/6 + 1 = 3 pages, 12 give 2, and 0 give 0.
			if(GetBonusItemsCount() % 6 == 0)
				return GetBonusItemsCount()/6;
			else
				return GetBonusItemsCount()/6 + 1;
		}
	} 

	public void ClampIndex() {
		// With zero pages the first test sets currentPage to -1 and the second lifts it back to 0.
		if(currentPage >= NumberPages)
			currentPage = NumberPages - 1;
		if(currentPage < 0)
			currentPage = 0;
	}
	
	public void LoadPage(int page) {
		// When the catalogue is missing the slots are not reset, so they keep whatever they last
		// showed.
		if(GS.resourceParser == null || GS.resourceParser.BonusesItems == null)
			return;
		
		ResetAll();
        ClampIndex();
        // The argument is overwritten by the clamped currentPage, so the page shown is always the
        // one currentPage holds.
        page = currentPage;
        
		var _views = ViewArray;
		// The bound stops at the list end: page 2 of 13 items loads only index 12, into slot 0,
		// and slots 1 to 5 stay reset.
		for (int _i = page*6; _i < Math.Min((page+1)*6, GS.resourceParser.BonusesItems.Count); _i++) {
			_views[_i - page*6].Init(GS.resourceParser.BonusesItems[_i]);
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
		if(currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadCurrent(){
		LoadPage(currentPage);
	}

	//==========================================================================================
	public void OnEnable()
	{
		nextButton.SetValueChangedDelegate(nb => {LoadNext();});
		prevButton.SetValueChangedDelegate(pb => {LoadPrev();});
        LoadCurrent();
	}
}
