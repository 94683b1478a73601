/*
 * Tutorial window that moves the tutorial past the pinch stage and destroys itself when tapped.
 */
using UnityEngine;

public class FingerWindow : MonoBehaviour {

	private TapReceiver tapReceiver;
	private bool tapped = false;

	void OnEnable()
	{
		tapReceiver = GetComponent<TapReceiver>();
		tapReceiver.tapAction = new TapAction(TapAction);
	}
	
	void TapAction(Vector2 pos)
	{
		// A tap counts only if Utility.MCObjName gives this object's name. The tapped flag blocks
		// repeats, since Destroy takes effect at frame end.
		if (Utility.MCObjName(pos) == name && !tapped)
		{
			tapped = true;

			if (Singleton<TutorialController>.GetSingleton(false).GetStage() == TutorialStages.SHOW_PINCH_TUTORIAL_WINDOW)
			{
				Singleton<TutorialController>.GetSingleton(false).SetStage(TutorialStages.SHOW_TUTORIAL4_WINDOW);
			}
			
			Destroy(gameObject);
		}
	}
}
