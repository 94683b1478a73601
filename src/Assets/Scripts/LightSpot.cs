/*
 * Moves a projector spot toward the first touch and switches the projector between two sizes.
 * Start needs a main camera and destroys the object when there is none. Update does nothing while
 * paused and ignores touches closer than mMinSpotMoveDistance to the spot.
 */
using UnityEngine;

public class LightSpot : Singleton<LightSpot>
{

    private Camera mMainCamera;
    private PauseButton mPauseButton;

    /// <summary>
    /// World-space limits for x and y; z keeps its current value.
    /// </summary>
    private float mSpotXMIN = -520;
    private float mSpotXMAX = 275;
    private float mSpotYMIN = -201;
    private float mSpotYMAX = 347;

	private Vector3 mCurrentVelocity = Vector3.zero;
    private float mMinSpotMoveDistance = 150.0f;
    
    private const float NORMAL_SIZE = 200.0f;
    private const float LARGE_SIZE = 500.0f;

    void Start()
    {
        mMainCamera = U.MainCamera();
        if (!mMainCamera)
        {
            Destroy(this.gameObject);
            return;
        }
        
        mPauseButton = U.FindObjectOfType<PauseButton>();
    }

    void Update()
    {
        if ((mPauseButton) && (mPauseButton.paused))
            return;
        if (Input.touchCount > 0)
        {
            Touch cTouch = Input.GetTouch(0);
            
            if (cTouch.phase != TouchPhase.Canceled && NeedMoveSpot(cTouch.position))
            {
                SetPositionToScreenCoords(cTouch.position);
            }
        }
    }

	void SetPositionToScreenCoords(Vector2 pScreenPosition)
	{
		Vector3 worldPos = mMainCamera.ScreenToWorldPoint(pScreenPosition);
		Vector3 newPos = new Vector3(worldPos.x, worldPos.y, this.transform.position.z);
		
		Vector3 v_current = this.transform.position;
		Vector3 v_target = newPos;
		
		// The smoothing time is ten smoothed frame times, about 0.17 s at 60 fps, so each frame
		// covers only part of the way. Because movement stops once the touch is within 150 units,
		// the spot comes to rest up to that far from the finger.
		Vector3 v_new = Vector3.SmoothDamp(v_current, v_target, ref mCurrentVelocity, 10.0f * Time.smoothDeltaTime);
		
		this.transform.position = GetClampedPosition(v_new);		
	}

    Vector3 GetClampedPosition(Vector3 position)
    {
        float x = Mathf.Clamp(position.x, mSpotXMIN, mSpotXMAX);
        float y = Mathf.Clamp(position.y, mSpotYMIN, mSpotYMAX);
        float z = position.z;
        
        return new Vector3(x, y, z);
    }
    
    private bool NeedMoveSpot(Vector2 pScreenPosition)
    {
        Vector2 currentPosition = new Vector2(this.transform.position.x, this.transform.position.y);
        Vector3 worldPos = mMainCamera.ScreenToWorldPoint(pScreenPosition);
        Vector2 newPosition = new Vector2(worldPos.x, worldPos.y);
        
        if (Vector2.Distance(currentPosition, newPosition) < mMinSpotMoveDistance)
            return false;
        
        return true;
    }
    
    public void SetLargeSize()
    {
        GetComponent<Projector>().orthographicSize = LARGE_SIZE;
    }
    
    public void SetNormalSize()
    {
        GetComponent<Projector>().orthographicSize = NORMAL_SIZE;
    }
}
