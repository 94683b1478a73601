/*
 * Step waits 0.2 seconds, plays the Step clip, and destroys this object once the clip's length has
 * passed.
 */
using UnityEngine;
using System.Collections;

public class Foot : MonoBehaviour
{
	public Foot()
	{
	}
	
	public void Step()
	{
		StartCoroutine( _step());
	}
	
	private IEnumerator _step()
	{
		yield return new WaitForSeconds(0.2f);
		animation.Play("Step");
		yield return new WaitForSeconds(animation.GetClip("Step").length);
		Destroy(gameObject);
		yield break;
	}
}
