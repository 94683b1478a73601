/*
 * Keeps one persistent object that copies the device's landscape orientation to the screen
 * orientation each frame. For one device model the value is copied as is. On all others left and
 * right are swapped. Any other orientation leaves the screen unchanged.
 */
using UnityEngine;

public class Rotater : MonoBehaviour
{
	private static bool started = false;
	void Start()
	{
		if(!started)
		{
			started = true;
			DontDestroyOnLoad(gameObject);
		}
		else 
		{
			Destroy(gameObject);
		}
	}

    void Update()
    {

        if (SystemInfo.deviceModel == "Amazon Kindle Fire")
        {
            if (Input.deviceOrientation == DeviceOrientation.LandscapeLeft)
            {
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}

            if (Input.deviceOrientation == DeviceOrientation.LandscapeRight)
            {
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
        }
        else
        {
			if(Input.deviceOrientation == DeviceOrientation.LandscapeLeft){
				Screen.orientation = ScreenOrientation.LandscapeRight;
			}
			if(Input.deviceOrientation == DeviceOrientation.LandscapeRight){
				Screen.orientation = ScreenOrientation.LandscapeLeft;
			}
		}
    }
}
