/*
 * Debug button that deletes every PlayerPrefs key for this app.
 */
using UnityEngine;

public class TutorialTest : MonoBehaviour {
	
	void Start () {
	
	}
	
	void OnGUI() {
		if (GUI.Button(new Rect(10, 10, 150, 30), "DeletePlayer")) {
			PlayerPrefs.DeleteAll();
		}
	}
}
