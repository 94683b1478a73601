/*
 * Pages the store's weapon list through six fixed views, six weapons per page. OnEnable shows the
 * current page and wires the next and prev buttons, which wrap around. LoadPage clears every view,
 * then fills views from that page's slice of GS.resourceParser.Weapons.
 */
using UnityEngine;

public class StoreWeaponsTab : MonoBehaviour
{
	#region Inspector
	public StoreWeaponsView v00;
	public StoreWeaponsView v01;
	public StoreWeaponsView v02;
	
	public StoreWeaponsView v10;
	public StoreWeaponsView v11;
	public StoreWeaponsView v12;
	
	public UIButton nextButton;
	public UIButton prevButton;
	#endregion
	
	#region Fields
	int currentPage = 0;
	#endregion
	
	#region Accessors
	/// <summary>
	/// The order v00 to v12 maps to positions 0 to 5 within a page.
	/// </summary>
	public StoreWeaponsView[] ViewArray
	{
		get
		{
			return new StoreWeaponsView[]
			{
				v00, v01, v02, v10, v11, v12
			};
		}
	}

	private int NumberPages
	{
		get
		{
			if (GS.resourceParser != null)
			{
				if (GS.resourceParser.Weapons != null)
				{
					// Ceiling of count divided by 6: 13 weapons give 3 pages, 12 give 2.
					if (GS.resourceParser.Weapons.Count % 6 == 0)
					{
						return GS.resourceParser.Weapons.Count / 6;
					}
					else
					{
						return GS.resourceParser.Weapons.Count / 6 + 1;
					}
				}
			}
	
			return 0;
		}
	}
	#endregion
	
	#region Methods
	public void ResetAll()
	{
		StoreWeaponsView[] avSet = ViewArray;
		
		for (int i = 0; i < avSet.Length; i++)
		{
			avSet[i].ResetWeapon();
		}
	}
	
	public int GetWeaponsCount()
	{
		if (GS.resourceParser != null)
		{
			if (GS.resourceParser.Weapons != null)
			{
				return GS.resourceParser.Weapons.Count; 
			}
		}
		
		return 0; 
	}
	
	int ClampIndex(int page)
	{
		if (page >= NumberPages)
		{
			// With no weapons NumberPages is 0, so this gives -1, and the check below raises it to
			// 0.
			page = NumberPages - 1;
		}
		if (page < 0)
		{
			page = 0;
		}
		
		return page;
	}
	
	void LoadPage(int page)
	{
		ResetAll();

		if (GS.resourceParser != null)
		{
			if (GS.resourceParser.Weapons != null)
			{
				StoreWeaponsView[] avSet = ViewArray; 
				page = ClampIndex(page);
				
				// Page 2 of 13 weapons fills only view 0, with weapon 12. The other views stay
				// reset.
				for (int i = 6 * page; i < System.Math.Min(6 * (page + 1), GetWeaponsCount()); i++)
				{
					avSet[i - 6 * page].Setup(GS.resourceParser.Weapons[i]);	
				}
			}
		}
	}
	#endregion
	
	#region Bottom row navigation
	public void LoadNext()
	{
		if (GS.resourceParser != null)
		{	
			currentPage++;
			// Wraps to the first page after the last. With zero pages it stays at 0.
			if (currentPage >= NumberPages)
			{
				currentPage = 0;
			}
			
			LoadPage(currentPage);
		}
	}
	
	public void LoadPrev()
	{
		if (GS.resourceParser != null)
		{
			currentPage--;
			if (currentPage < 0)
			{
				currentPage = NumberPages - 1;
			}
			
			LoadPage(currentPage);
		}
	}
	
	public void LoadCurrent()
	{
		LoadPage(currentPage);
	}
	#endregion
	
	#region UnityEvents
	void OnEnable()
	{
		LoadCurrent();
		
		nextButton.SetValueChangedDelegate(delegate(IUIObject nb) {
			LoadNext();
		});
		
		prevButton.SetValueChangedDelegate(delegate(IUIObject pb) {
			LoadPrev();
		});
	}
	#endregion
}
