/*
 * Pages the tool items from GS.resourceParser across six MStoreToolView slots, using the same
 * clamped, wrap-around page logic as the energy tab. LoadPage does nothing while the parser or its
 * tool list is null. OnEnable reloads the current page, activates the previous button if needed,
 * hooks up both arrows and logs each step.
 */
using UnityEngine;

public class MStoreToolTab : MonoBehaviour
{
	public MStoreToolView v00, v01, v02, v10, v11, v12;
	
	public int GetToolItemsCount() {
		if (GS.resourceParser == null || GS.resourceParser.ToolsItems == null)
			return 0;
		return GS.resourceParser.ToolsItems.Count;
	}
		
	public MStoreToolView[] ViewArray
	{
		get{
			return new MStoreToolView[]{v00, v01, v02, v10, v11, v12};
		}
	}
	
	
	public int NumberPages
	{
		get {
			// The 6 here equals ViewArray.Length. Rounding up, 7 items give 2 pages.
			if (GetToolItemsCount() % 6 == 0)
				return GetToolItemsCount() / 6;
			return GetToolItemsCount() / 6 + 1;
		}
	}
	
	public void ResetAll() {
		foreach (var v in ViewArray) {
			v.ResetView();
		}
	}
	
	public void ClampIndex() {
		if (currentPage >= NumberPages)
			currentPage = NumberPages - 1;
		if (currentPage < 0)
			currentPage = 0;
	}
	
	public void LoadPage(int page) {
		// When the data is missing, the slots keep whatever they showed before.
		if(GS.resourceParser != null && GS.resourceParser.ToolsItems != null){
			ResetAll();
			ClampIndex();
			page = currentPage;
			var vA = ViewArray;
			for (var i = page * vA.Length; i < System.Math.Min((page + 1) * vA.Length, GS.resourceParser.ToolsItems.Count); ++i){
				// Slot index is the item index minus the page start. For example, item 8 on page 1
				// goes to slot 2.
				vA[i - page * vA.Length].Init(GS.resourceParser.ToolsItems[i]);
			}
		}
	}
	
	public UIButton nextButton;
	public UIButton prevButton;
	
	/// <summary>
	/// Private, and kept across disable and enable, so reopening the tab shows the last page
	/// viewed.
	/// </summary>
	int currentPage = 0;
	public void LoadNext() {
		++currentPage;
		if (currentPage >= NumberPages)
			currentPage = 0;
		LoadPage(currentPage);
	}
	
	public void LoadPrev() {
		--currentPage;
		if (currentPage < 0)
			currentPage = NumberPages -1;
		print ("Load tool panel page: " + currentPage);
		LoadPage(currentPage);
	}
	
	public void LoadCurrent() {
		LoadPage(currentPage);
	}
	
	private void OnPrevButton(IUIObject btn) {
		LoadPrev();	
	}
	
	public void OnEnable() {
		LoadCurrent();
		// Activates the previous button and its children before its handler is set.
		if (!prevButton.gameObject.active) {
			prevButton.gameObject.SetActiveRecursively(true);
		}
		
		print ("Set handler for PREV BUTTON");
		prevButton.SetValueChangedDelegate(OnPrevButton);
		print ("PREV BUTTON ACTIVE: " + prevButton.gameObject.active);
		
		print ("Set handler for NEXT BUTTON");	
		nextButton.SetValueChangedDelegate((nb) => { 
			print("NEXT BUTTON EXECUTED");	
			LoadNext (); 
		});
		print ("NEXT BUTTON ACTIVE: " + nextButton.gameObject.active);
	}
}
