/*
 * Turns the first touch into a tap event: Began records the start position and resets the timer,
 * the timer grows each frame while the touch is tracked, and on Ended a touch that moved under 50
 * pixels within 0.5 seconds makes every TapReceiver returned by GS.FindObjs receive Click at the
 * release point. Canceled drops the touch.
 */
using UnityEngine;


public class TapController : MonoBehaviour 
{
	
	bool	touchStarted;
	Vector2	touchStartPos;
	Vector2	touchEndPos;
	float	touchTimer;
	
	float	maxDistance = 50;
	float	maxTime = 0.5f;
	
	// Update is called once per frame
	public void Update()
	{
	    
		if( touchStarted )
			touchTimer += Time.deltaTime;
		
		if( Input.touchCount > 0 )
		{		
	      // Touch begin
		  Touch touch = Input.GetTouch(0);
		  if( !touchStarted && touch.phase == TouchPhase.Began ) 
		  {
	        touchStarted = true;
			touchStartPos = touch.position;
			touchTimer = 0;
	      }
		  
		  if (touchStarted)
		  {
			  // Handle touch end
			  if (touch.phase == TouchPhase.Ended)
			  {
		        touchStarted = false;
				touchEndPos = touch.position;
				if ( Vector2.Distance(touchEndPos, touchStartPos) < maxDistance 
					&& touchTimer < maxTime)
				{
					TapReceiver[] receivers = GS.FindObjs<TapReceiver>();
					for (int i = 0; i < receivers.Length; i++) receivers[i].Click(touch.position);
					
					touchTimer = 0;
					
				}							
		      }		  
		      if (touch.phase == TouchPhase.Canceled)
			  {
		        touchStarted = false;
				touchTimer = 0;
			  }
		  }
		}
		
	}


	
}
