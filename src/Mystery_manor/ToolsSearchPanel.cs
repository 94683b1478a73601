using UnityEngine;

/// <summary>
/// Contains only logic to support custom button of exit. All other UI supported by FSO/Vis
/// </summary>
public class ToolsSearchPanel : MonoBehaviour
{
	public UIButton exitButton = null;

	private static ToolsSearchPanel _inst = null;

	/// <summary>
	/// The flag is static, so it outlives the panel. Only ClosePanel clears it, so destroying the
	/// object any other way leaves it true.
	/// </summary>
	static bool mToolSearchPanelVisible = false;

	void OnEnable()
	{
		exitButton.SetValueChangedDelegate((IUIObject eb)=>
		{ClosePanel();}
		);
	}
	
	public static ToolsSearchPanel Instance
	{
		get
		{
			// Caches the first panel found and searches again once the cached one has been
			// destroyed.
			if (!_inst) _inst = GS.FindObj<ToolsSearchPanel> ();
			return _inst;
		}
	}

	public static bool IsToolSearchPanelVisible
	{
		get { return mToolSearchPanelVisible; }
	}

	public static void SetVisible ()
	{
		mToolSearchPanelVisible = true;
	}

	public void InitPanel()
	{
		SetVisible();	
	}

	public void ClosePanel()
	{
		mToolSearchPanelVisible = false;

		Destroy(gameObject);
	}

	public void UpdateCountTexts()
	{

	}
}
