/*
 * Prints Utility.GetCurrentEpoch() once a second for as long as the coroutine started in Start
 * keeps running.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("FC/Test/Epoch")]
public class TestEpoch : MonoBehaviour {
	
	public TestEpoch() {
	}
	
	void Start() {
		StartCoroutine(testEpoch());
	}
	
	void Update() {
	
	}
	
	IEnumerator testEpoch() {
		while(true) {
			print(Utility.GetCurrentEpoch());
			yield return new WaitForSeconds(1);
		}
	}
	
}
