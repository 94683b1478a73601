/*
 * Once the player is level 3 or higher, shows a Chartboost interstitial on some Start calls,
 * counted by a static counter shared by every instance.
 */
using UnityEngine;
using System.Collections;
using System;

public class ChartboostWrap : MonoBehaviour
{
    public static int room_counter = 0;
	
    public void Start( )
    {
		if (GS.Player.GetLevel() < 3)
			return;
			
        // The counter starts at 0, so the first show comes on the fourth qualifying Start.
        // Resetting it to 1 then spaces later shows three calls apart.
        if ( room_counter == 3)
        {
            try {
				ChartBoostAndroid.init( "YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE" );
                StartCoroutine(_CorShow());

            }catch (Exception) {
			}
			room_counter = 1;
        }
        else
            room_counter++;
    }

    private IEnumerator _CorShow()
    {
        yield return new WaitForEndOfFrame();
        ChartBoostAndroid.showInterstitial( "default" );
    }

}
