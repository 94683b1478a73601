/*
 * Keeps one persistent controller that opens and closes the social panel. Start keeps the first
 * instance across scene loads, destroys any later copy, and loads the panel prefab once. Show
 * works only when the panel is hidden, the scene is MainRoom or MainRoomHD, and no active or modal
 * dialog exists. If FacebookHandler reports a connection, it marks a dialog active without dark,
 * adds the dark overlay and brings the panel in; otherwise it offers to log in. Hide undoes each
 * step.
 */
using UnityEngine;

public class SocialController : Singleton<SocialController> 
{
	private GameObject mPanelPrefab;

	private Vector3 mDarkTexturePosition = new Vector3(0, 0, -21.5f);

	private bool mVisible = false;
	private GameObject mPanelInst;
	
	private GameObject mDarkTexturePrefab;
	private GameObject mDarkTextureInstance;
	
	#region singeltonies

	/// <summary>
	/// This is static, so all instances share it; a copy created by a later scene load finds it set
	/// and removes itself.
	/// </summary>
	private static bool mStarted = false;
	
	public void Start () 
	{
		if (!mStarted)
		{
			mStarted = true;
			
			DontDestroyOnLoad(gameObject);
			
			mPanelPrefab = PrefabsHolder.GetSocialPanelPrefab();
			
		}
		else
		{
			Destroy(gameObject);
			return;
		}
	}

	#endregion 

	public void Show()
	{
		if (!mVisible && Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD") && 
		    !Utility.ExistActiveDialog
		    && !Utility.ExistModalDialog)
		{
			if (Singleton<FacebookHandler>.GetSingleton(false).Connected())
			{
				Utility.SetActiveDialogWithoutDark();

				CreateDarkTexture();

				mVisible = true;
				
				mPanelInst = Instantiate(mPanelPrefab, new Vector3(5000, 5000, -22.0f), Quaternion.identity) as GameObject;
				
				mPanelInst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
			}
			else
			{
				Utility.ShowUniversalDialog("Connect To Facebook", "Do you want connect to Facebook", null,
				                    ()=>{Singleton<FacebookHandler>.GetSingleton(false).LoginToFacebook();}, 
				                    ()=>{});
			}
		}
	}

	public void Hide()
	{
		if (mVisible && mPanelInst)
		{
			Utility.DisableActiveDialogWithoutDark();

			DestroyDarkTexture();

			mVisible = false;

			// The delegate captures this local, so the right panel is destroyed when its dismiss
			// transition ends, even if a later Show replaces mPanelInst.
			GameObject panel = mPanelInst;
			mPanelInst.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t){Destroy(panel);});
			mPanelInst.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		}
	}

	private void CreateDarkTexture()
	{
		U.LoadPrefabIfNeeded(ref mDarkTexturePrefab, "DarkTexture");
		
		mDarkTextureInstance = Instantiate(mDarkTexturePrefab, mDarkTexturePosition, Quaternion.identity) as GameObject;
	}

	private void DestroyDarkTexture()
	{
		if (mDarkTextureInstance)
		{
			Destroy(mDarkTextureInstance);
			mDarkTextureInstance = null;
		}
	}
}
