/*
 * Asks the player to rate the game. CreateWindow loads and caches the prefab, instantiates it,
 * wires the buttons through Setup and plays "Bring In Forward". Either button plays "Dismiss
 * Forward" and destroys the window when that transition ends. OK first opens the store page.
 */
using UnityEngine;

/// <summary>
/// Специальный класс диалог, который предлагает пользователю оценить игру в магазине приложений.
/// </summary>
public class RatingWindow : MonoBehaviour
{
	public UIButton okButton;
	public UIButton cancelButton;
	/// <summary>
	/// Static, so the prefab is loaded once and reused by every later window.
	/// </summary>
	private static GameObject ratingWindowPrefab;
	
	public void Setup()
	{
	    if (okButton)
	    {
	        okButton.SetValueChangedDelegate(delegate(IUIObject ob)
	        {
	            // The handler is attached just before the transition starts, so the window is
	            // destroyed only after the dismiss animation ends.
	            gameObject.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
	            {
	            	Application.OpenURL("http://itunes.apple.com/us/app/forgotten-castle/idYOUR_APP_ID?mt=8#");
	                Destroy(gameObject);
	            });
	            gameObject.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	        });
	    }

	    if (cancelButton)
	    {
	        cancelButton.SetValueChangedDelegate(delegate(IUIObject cb)
	        {
	            gameObject.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
	            {
	                Destroy(gameObject);
	            });
	            gameObject.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
	        });
	    }
	}
	
	public static void CreateWindow()
	{
		if(!ratingWindowPrefab)
		{
			ratingWindowPrefab = Resources.Load("RatingWindow", typeof(GameObject)) as GameObject;
		}
		
		GameObject ratingWindow = Instantiate(ratingWindowPrefab, new Vector3(0, 0, -120), Quaternion.identity) as GameObject;
		if(ratingWindow)
		{
			ratingWindow.GetComponent<RatingWindow>().Setup();
			ratingWindow.GetComponent<UIPanel>().StartTransition("Bring In Forward");
		}
	}
}
