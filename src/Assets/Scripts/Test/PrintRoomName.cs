/*
 * Shows the loaded scene's name in a GUIText. A static flag keeps the first instance across scene
 * loads and destroys later duplicates.
 */
using UnityEngine;

[RequireComponent(typeof(GUIText))]
[AddComponentMenu("FC/Test/PrintRoomName")]
public class PrintRoomName : MonoBehaviour {

	private static bool mStarted = false;
	void Start() {
		if (!mStarted) {
			mStarted = true;
			DontDestroyOnLoad(gameObject);
		} else {
			Destroy(gameObject);
			return;
		}
		guiText.text = Application.loadedLevelName;
	}
	
	void OnLevelWasLoaded(int lvl) {
		guiText.text = Application.loadedLevelName;
    }
}
