/*
 * Pages the consumable items from GS.resourceParser across six StoreEnergyView slots. currentPage
 * picks the page, LoadNext and LoadPrev wrap around at the ends, and OnEnable reloads the current
 * page and hooks up the arrow buttons.
 */
using UnityEngine;

public class MStoreEnergyTab : MonoBehaviour
{
	public StoreEnergyView v00, v01, v02, v10, v11, v12;
	/// <summary>
	/// Builds a new array on each read. Its order is the slot order used to fill a page.
	/// </summary>
	public StoreEnergyView[] ViewArray
	{
		get{
			return new StoreEnergyView[]{v00, v01, v02, v10, v11, v12};
		}
	}
	
	public void ResetAll() {
		foreach (var v in ViewArray) {
			v.ResetEnergy();
		}
	}
	
	public int currentPage = 0;
	public int GetEnergyItemsCount() {
		if (GS.resourceParser != null && GS.resourceParser.ConsumableItems != null)
			return GS.resourceParser.ConsumableItems.Count;
		return 0;
	}
	public int NumberPages
	{
		get {
			// Rounds up: 13 items over 6 slots gives 3 pages, and 0 items gives 0 pages.
			if (GetEnergyItemsCount() % ViewArray.Length == 0)
				return GetEnergyItemsCount() / ViewArray.Length;
			return GetEnergyItemsCount() / ViewArray.Length + 1;
		}
	}
	
	public void ClampIndex() {
		// With 0 pages this sets -1, and the next check brings it back to 0.
		if (currentPage >= NumberPages)
			currentPage = NumberPages - 1;
		if (currentPage < 0)
			currentPage = 0;
	}
	
	public void LoadPage(int page) {
		ResetAll();
		ClampIndex();
		// The argument is replaced by the clamped currentPage.
		page = currentPage;
		var vA = ViewArray;
		// For example, page 2 of 13 items runs i from 12 to min(18, 13), filling only slot 0. The
		// other slots stay empty after ResetAll.
		for (var i = page * vA.Length; 
			i < System.Math.Min((page + 1) * vA.Length, GetEnergyItemsCount()); 
			++i){
				vA[i - page * vA.Length].Init(GS.resourceParser.ConsumableItems[i]);
		}
	}
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	public void LoadNext() {
		++currentPage;
		if (currentPage >= NumberPages)
			currentPage = 0;
		LoadPage(currentPage);
	}
	
	public void LoadPrev() {
		--currentPage;
		if (currentPage < 0)
			currentPage = NumberPages - 1;
		LoadPage(currentPage);
	}
	
	public void LoadCurrent() {
		LoadPage (currentPage);
	}
	
	public void OnEnable() {
		if (GS.resourceParser != null)
			LoadCurrent();
		
		nextButton.SetValueChangedDelegate((nb) => { LoadNext (); });
		prevButton.SetValueChangedDelegate((pb) => { LoadPrev (); });
	}
}
