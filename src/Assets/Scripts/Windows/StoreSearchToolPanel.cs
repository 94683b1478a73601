/*
 * Shows the resource parser's tool items six at a time in a fixed grid of six views. SetupPanel
 * loads the current page and wires the prev, next and close buttons, and paging wraps at both
 * ends. Closing calls U.RemoveFromStack, plays the Dismiss Forward transition and destroys the
 * panel when it ends. CloseWithAction also runs a callback just before the destroy.
 */
using UnityEngine;
using System;

public class StoreSearchToolPanel : Singleton<StoreSearchToolPanel> 
{
		public StoreSearchToolView m_s00;
		public StoreSearchToolView m_s01;
		public StoreSearchToolView m_s02;
		public StoreSearchToolView m_s10;
		public StoreSearchToolView m_s11;
		public StoreSearchToolView m_s12;
		public UIButton nextPageButton;
		public UIButton prevPageButton;
		public UIButton closeButton;
			
		private int mCurrentPage;
			
		private int GetToolsCount ()
		{
				if (GS.resourceParser == null || GS.resourceParser.ToolsItems == null) {
						return 0;
				}
				return GS.resourceParser.ToolsItems.Count;
		}
	
		private StoreSearchToolView[] GetViewsArray ()
		{
				// The order sets the slot mapping: item i of a page goes to view i, filling m_s00
				// to m_s02 and then m_s10 to m_s12.
				return new StoreSearchToolView[6] {m_s00, m_s01, m_s02, m_s10, m_s11, m_s12};
		}
	
		private int GetNumberPages ()
		{
				// Rounds count/6 up: 13 tools give 3 pages, 12 give 2 and 0 give 0.
				if (GetToolsCount () % 6 == 0)
						return GetToolsCount () / 6; else
						return GetToolsCount () / 6 + 1;
		}
	
		private void ResetAllViews ()
		{
				foreach (StoreSearchToolView view in GetViewsArray()) {
						view.ResetView ();
				}
		}

		private void ClampPageIndex ()
		{
				// With zero pages the first check sets -1, and the second puts it back to 0.
				if (mCurrentPage >= GetNumberPages ()) {
						mCurrentPage = GetNumberPages () - 1;
				}
				if (mCurrentPage < 0) {
						mCurrentPage = 0;
				}
		}

		private bool ResourcesExists ()
		{
				return GS.resourceParser != null && GS.resourceParser.ToolsItems != null;
		}
		
		private void LoadPage (int pPage)
		{
				if (ResourcesExists ()) {
						// Every view is cleared first, so slots past the last item on a partial
						// page stay empty.
						ResetAllViews ();

						mCurrentPage = pPage;
						ClampPageIndex ();
			
						StoreSearchToolView[] viewsArray = GetViewsArray();
						// For example, page 2 with 13 tools fills only view 0, with item 12.
						for (int itemIndex = mCurrentPage * 6; itemIndex < Math.Min ((mCurrentPage + 1) * 6, GS.resourceParser.ToolsItems.Count); itemIndex++) {
								viewsArray [itemIndex - mCurrentPage * 6].SetupView (GS.resourceParser.ToolsItems [itemIndex]);
						}
				}
		}
	
		private void LoadNext ()
		{
				if (GetNumberPages () > 0) {
						mCurrentPage++;
						// Next past the last page returns to page 0, and LoadPrev goes from page 0
						// to the last page.
						if (mCurrentPage >= GetNumberPages ()) {
								mCurrentPage = 0;
						}
						LoadPage (mCurrentPage);
				}
		}
	
		private void LoadPrev ()
		{
				if (GetNumberPages () > 0) {
						mCurrentPage--;
						if (mCurrentPage < 0) {
								mCurrentPage = GetNumberPages () - 1;
						}
						LoadPage (mCurrentPage);
				}
		}
	
		private void LoadCurrent ()
		{
				LoadPage (mCurrentPage);
		}
	
		private void OnNext (IUIObject btn)
		{
				LoadNext ();
		}
	
		private void OnPrev (IUIObject btn)
		{
				LoadPrev ();
		}

		private void OnClose (IUIObject btn)
		{
				if (!Utility.ExistModalDialog) {
						U.RemoveFromStack ();
			
						// Destroy waits for the transition delegate so the dismiss animation can
						// play first.
						this.GetComponent<UIPanel>().AddTempTransitionDelegate ((p, t) => {
								Destroy (gameObject);
						});
						this.GetComponent<UIPanel>().StartTransition ("Dismiss Forward");
				}
		}
	
		public void SetupPanel ()
		{
				LoadCurrent ();
				prevPageButton.SetValueChangedDelegate (OnPrev);
				nextPageButton.SetValueChangedDelegate (OnNext);
				closeButton.SetValueChangedDelegate (OnClose);
		}

		public void CloseWithAction (Action pAction)
		{
				if (!Utility.ExistModalDialog) {						
						U.RemoveFromStack ();
			
						this.GetComponent<UIPanel>().AddTempTransitionDelegate ((p, t) => {
								// The callback runs before the panel is destroyed, once the
								// transition ends. Nothing happens at all while a modal dialog
								// exists.
								if (pAction != null) {
										pAction ();
								}
								Destroy (gameObject);
						});
						this.GetComponent<UIPanel>().StartTransition ("Dismiss Forward");
				}	
		}
}
