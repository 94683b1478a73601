/*
 * Shows a message briefly and then removes itself: Show sets the child SpriteText and runs a
 * coroutine that places the panel, plays the bring-in transition, waits for its completion
 * delegate to set a flag, holds two seconds, plays the dismiss transition, waits again and
 * destroys the GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;


public class Toast : MonoBehaviour 
{
	bool in_visible = false;
	bool out_visible = false;
	
	public void Show(string text)
	{
		GetComponentInChildren<SpriteText>().Text = text;
		StartCoroutine(_show());
	}
	
	private IEnumerator _show()
	{
		UIPanel panel = GetComponent<UIPanel>();
		
		gameObject.transform.position = new Vector3(218, -260, -400);		
		panel.AddTempTransitionDelegate((UIPanelBase p0, EZTransition t0)=>
		{
			in_visible = true;
		});
		panel.StartTransition("Bring In Forward");
		
		while (!in_visible) yield return new WaitForEndOfFrame();
		
		yield return new WaitForSeconds(2.0f);
		
		panel.AddTempTransitionDelegate((UIPanelBase p1, EZTransition t1)=>
		{
			out_visible = true;
		});
		panel.StartTransition("Dismiss Forward");
		
		while (!out_visible) yield return new WaitForEndOfFrame();
		
		Destroy(gameObject);
	}	
	
}
