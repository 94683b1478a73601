/*
 * Stores three coroutine methods in a delegate array. When its on-screen button is pressed, it
 * starts them in array order; each prints one line and ends.
 */
using UnityEngine;
using System.Collections;


[AddComponentMenu("FC/Test/TestCorArray")]
public class TestCorArray : MonoBehaviour {
	public delegate IEnumerator test();
	private test[] cors;
	public TestCorArray() {}
	void Start() {
		cors = new test[]{cor1, cor2, cor3};
		
	}
	
	void OnGUI() {
		if (GUI.Button(new Rect(10, 10, 160, 60), "Test Cors")) {
			
			for (int i = 0; i < cors.Length; i++) {
				StartCoroutine(cors[i]());
			}
		}
	}
	
	IEnumerator cor1() {	
		print("coroutine 1");
		yield break;
	}
	
	IEnumerator cor2() {	
		print("coroutine 2");
		yield break;
	}
	
	IEnumerator cor3() {	
		print("coroutine 3");
		yield break;
	}
}
