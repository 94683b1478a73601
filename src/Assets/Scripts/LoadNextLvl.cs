/*
 * Waits three seconds after starting, printing before and after, then loads the "Loader" scene.
 */
using UnityEngine;
using System.Collections;

public class LoadNextLvl : MonoBehaviour {

	// Use this for initialization
	IEnumerator Start () {
        print("before");
        yield return new WaitForSeconds(3.0f);
        print("after");
        Application.LoadLevel("Loader");

	}
}
