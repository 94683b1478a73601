using UnityEngine;

/// <summary>
/// Окно, которое открывается, когда тапают на паузу.
/// </summary>
public class PauseWindow : MonoBehaviour {
	
	void OnEnable(){
		TapReceiver tapReceiver = GetComponent<TapReceiver>();
		tapReceiver.tapAction = Tap;
	}
	
	/// <summary>
	/// Tap the specified touchPosition.
	/// </summary>
	/// <param name="touchPosition">Touch position.</param>
	void Tap(Vector2 touchPosition){
		// Reacts only when the tap hit this window's own object, so taps elsewhere keep the game
		// paused.
		if(Utility.MCObjName(touchPosition) == name){
            if(Utility.gm == GameMode.Search)
            {
                // Balances the U.AddToStack done by PauseButton for search rooms.
                U.RemoveFromStack();
            }
			if(Singleton<PauseButton>.GetSingleton(false)){
				Singleton<PauseButton>.GetSingleton(false).Resume();
			}
			Destroy(gameObject);
		}
	}
}
