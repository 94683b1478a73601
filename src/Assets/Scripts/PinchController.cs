using System;
using UnityEngine;

/// <summary>
/// Специальный класс, который отвечает за зум камеры. В будущем мы вообще хотим отделить карту в отдельную камеру и
/// каждый раз использовать ее для показания комнаты. Если это будет так, то данный класс переназовем в управление классом
/// для карты, и уже будем трогать камеру для зума у карты. А пока что stub.
/// </summary>
public class PinchController : MonoBehaviour{

    private static PinchController _inst; // Static singleton property of class.

    public static PinchController Instance
    {
        get
        {
            if (!_inst)
            {
                _inst = GS.FindObj<PinchController>();
            }
            return _inst;
        }
    }
	
	/// <summary>
	/// A larger orthographic size shows more of the scene. 383 is fully zoomed out and 200 fully
	/// zoomed in, and pinching keeps the size within 200..383.
	/// </summary>
	private const float START_PINCH_CAMERA_ORTHO_SIZE = 383f; // char value, the ORIGINAL and MINIMUM capacity of orthographicSize
	private const float END_PINCH_CAMERA_ORTHO_SIZE = 200f; // char value, the MAXIMUM capacity of orthographicSize
	/// <summary>
	/// Value of PinchCamera animation(zoom in), when it´s enabled.
	/// </summary>
	private bool pinchEnabled = false;
	/// <summary>
	/// The instance pinch camera.
	/// </summary>
	private Camera pinchCamera = null;
	
	/// <summary>
	/// The default camera position.
	/// </summary>
	private Vector3 defaultCameraPosition = new Vector3(0, 0, -500);
	
	/// <summary>
	/// When we done zoom, we need to verify border about new camera positions.
	/// </summary>
	private Vector3 leftDownStartPoint;
	private Vector3 rightUpStartPoint;
	
	/// <summary>
	/// Boolean flag indicates, that player already done zoom action.
	/// </summary>
	private bool pinched = false;

    /// <summary>
    /// Koefecient about how much will camera start moved in direction.
    /// </summary>
    private float koef_of_moving_camera = 1f;
	
	/// <summary>
	/// Flag that indicate when camera in moving mode. On begin move the camera, we check one finger touch and if he
	/// already in abilty to move camera - we make it disabled. At start our we checking to start moving the camera into 
	/// "Began" state. After some delay, we change this state to "moving" and check other behaviour.
	/// </summary>
	private bool moving = false;
	
	
	/// <summary>
	/// The DEFAULT_PINCH_CAMERA_POSITION. 
	/// </summary>
	private readonly Vector3 DEFAULT_PINCH_CAMERA_POSITION = new Vector3(0, 0, -500);
	
	/// <summary>
	///.Orthographic size of the m start pinch camera. 
	/// </summary>
	private float mStartPinchCameraSize = START_PINCH_CAMERA_ORTHO_SIZE;
	
	/// <summary>
	/// The m start camera position.
	/// </summary>
	private Vector3 mStartPinchCameraPosition = Vector3.zero;
	
	/// <summary>
	/// The AnimationZoomBackEnabled.
	/// </summary>
	private bool mAnimationZoomBackEnabled = false;
	
	/// <summary>
	/// The m animation zoom back timer.
	/// </summary>
	private float mAnimationZoomBackTimer;
	
    /// <summary>
    /// The animation
    /// </summary>
    private bool animationZoomEnabled = false;
    /// <summary>
    /// Max time of animation
    /// </summary>
    private float animationZoomTime = 0.3f;
    /// <summary>
    /// The animation timer
    /// </summary>
    private float animationZoomTimer;
    /// <summary>
    /// The start camera ortho size
    /// </summary>
    private float startOrthographicSize = 0f;
    void Awake()
    {
    	if(PinchCamera)
    	{
			// The world-space corners of the view are recorded once, as the camera stands in
			// Awake. OffsetPinchCamera never lets the view leave them.
			leftDownStartPoint = PinchCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
			rightUpStartPoint = PinchCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));
    	}
    }
    
    public Camera PinchCamera
    {
    	get
    	{
    		// The camera is searched for by the "PinchCamera" tag on every access until it is
    		// found.
    		if(!pinchCamera)
    		{
    			GameObject pinchCamObj = GameObject.FindGameObjectWithTag("PinchCamera");
    			if(pinchCamObj)
    			{
    				pinchCamera = pinchCamObj.GetComponent<Camera>();
    			}
    		}
    		return pinchCamera;
    	}
    }

    /// <summary>
    /// Сделать возможность трогать елси надо экран и делать зум
    /// </summary>
    public void EnablePinch()
    {
		pinchEnabled = true;
    }
	
	/// <summary>
	/// Don´t allow to my to pinch camera and restore it to start position.
	/// </summary>
	public void DisablePinch()
	{
		// Disabling also snaps size and position back to their defaults.
		pinchEnabled = false; 
		if(PinchCamera)
		{
			PinchCamera.transform.position = defaultCameraPosition;
			PinchCamera.orthographicSize = START_PINCH_CAMERA_ORTHO_SIZE;
		}
	}
	
	/// <summary>
	/// Reset camera into start position.
	/// </summary>
	public void ResetPinchCamera()
	{
		if(PinchCamera)
		{
			PinchCamera.orthographicSize = START_PINCH_CAMERA_ORTHO_SIZE;
			PinchCamera.transform.position = defaultCameraPosition;
			// Unlike DisablePinch, this also clears pinched, so single-finger panning stops.
			pinched = false;
		}
	}
 
    /// <summary>
    /// Manual pinch and pan run only while neither zoom animation plays. Each animation starter
    /// checks the other flag, so the two never overlap.
    /// </summary>
    void Update ()
	{
		if(pinchEnabled)
		{
	    	if(!animationZoomEnabled && !mAnimationZoomBackEnabled)
	    	{
	    		PinchZoom();
				// Runs after PinchZoom in the same frame, so any zoom or pan past the recorded
				// bounds is pushed back before rendering.
				OffsetPinchCamera();
	    	}
	    	
            if (animationZoomEnabled)
            {
                animationZoomTimer += Time.deltaTime;
                // p is elapsed time over 0.3 s. After 0.15 s, p = 0.5 and the size is halfway from
                // the start size to 200.
                var p = animationZoomTimer / animationZoomTime;
                var newOrthSize = Mathf.Lerp(startOrthographicSize, END_PINCH_CAMERA_ORTHO_SIZE, p);
                if (PinchCamera)
                {
                    PinchCamera.orthographicSize = newOrthSize;
                }
                // Once p reaches 1 the exact end size is pinned. pinched and moving are set so
                // panning works at once, with no arming frame.
                if (p >= 1)
                {
                    PinchCamera.orthographicSize = END_PINCH_CAMERA_ORTHO_SIZE;
                    animationZoomEnabled = false;
                    moving = true;
                    pinched = true;
                }
            }
            
            if (mAnimationZoomBackEnabled)
            {
                mAnimationZoomBackTimer += Time.deltaTime;
                var p = mAnimationZoomBackTimer / animationZoomTime;
                // Size and position are lerped together. For example, size 200 at (50, 20, -500)
                // returns to size 383 at (0, 0, -500) over 0.3 s.
                var newOrthSize = Mathf.Lerp(mStartPinchCameraSize, START_PINCH_CAMERA_ORTHO_SIZE, p);
                Vector3 newCamPosition = Vector3.Lerp(mStartPinchCameraPosition, DEFAULT_PINCH_CAMERA_POSITION, p);
                if (PinchCamera)
                {
                    PinchCamera.orthographicSize = newOrthSize;
                    PinchCamera.transform.position = newCamPosition;
                }
                if (p >= 1f)
                {
                    PinchCamera.orthographicSize = START_PINCH_CAMERA_ORTHO_SIZE;
                    PinchCamera.transform.position = DEFAULT_PINCH_CAMERA_POSITION;
                    mAnimationZoomBackEnabled = false;
                    moving = false;
                    pinched = false;
                }
            }
		}
	}
	
	/// <summary>
	/// Offsets the pinch camera.
	/// </summary>
	private void OffsetPinchCamera(){
		if(PinchCamera)
		{
			// Current view corners in world space. Each edge beyond its recorded bound is pushed
			// back by exactly the overshoot.
			Vector3 leftDownStartPointTempCheck = PinchCamera.ViewportToWorldPoint(new Vector3(0, 0, 0));
			Vector3 rightUpStartPointTempCheck = PinchCamera.ViewportToWorldPoint(new Vector3(1, 1, 0));
			
			// Левая сторона
			if(leftDownStartPointTempCheck.x < leftDownStartPoint.x)
			{
				// If the left edge is at -410 and the bound is -400, the camera moves 10 units
				// right.
				PinchCamera.transform.position = PinchCamera.transform.position + 
					new Vector3(Mathf.Abs(leftDownStartPointTempCheck.x - leftDownStartPoint.x), 0, 0);
			}

			// Правая сторона
			if (rightUpStartPointTempCheck.x > rightUpStartPoint.x) {
				PinchCamera.transform.position = PinchCamera.transform.position - 
					new Vector3(Mathf.Abs(rightUpStartPointTempCheck.x - rightUpStartPoint.x), 0, 0);	
			}
			
			if(leftDownStartPointTempCheck.y < leftDownStartPoint.y){
				PinchCamera.transform.position = PinchCamera.transform.position + 
					new Vector3(0, Mathf.Abs(leftDownStartPointTempCheck.y - leftDownStartPoint.y), 0);		
			}	

			if (rightUpStartPointTempCheck.y > rightUpStartPoint.y) {
				PinchCamera.transform.position = PinchCamera.transform.position - 
					new Vector3(0, Mathf.Abs(rightUpStartPoint.y - rightUpStartPointTempCheck.y), 0);		
			}	
			
		}
	}

	/// <summary>
	/// Делаем зум камеры
	/// </summary>
	private void PinchZoom()
	{
		if(PinchCamera)
		{
		    if (Input.touchCount == 2)
		    {
		        Touch touchZero = Input.GetTouch(0);
		        Touch touchOne = Input.GetTouch(1);
		        // Last frame's finger positions are rebuilt from this frame's deltas to measure
		        // how much the spread changed.
		        Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
		        Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;
		        float prevTouchDeltaMag = (touchZeroPrevPos - touchOnePrevPos).magnitude;
		        float touchDeltaMag = (touchZero.position - touchOne.position).magnitude;
		        // Spreading the fingers 20 pixels further apart lowers the size by 20, which zooms
		        // in.
		        float deltaMagnitudeDiff = touchDeltaMag - prevTouchDeltaMag;
		        PinchCamera.orthographicSize -= deltaMagnitudeDiff;
		
		        if (PinchCamera.orthographicSize < END_PINCH_CAMERA_ORTHO_SIZE) {
		            PinchCamera.orthographicSize = END_PINCH_CAMERA_ORTHO_SIZE;	
		        }
				
				// pinched is set before the upper clamp so the clamp can clear it again. Any size
				// below 383 counts as pinched.
				pinched = true; //We finish the this zoom action.
				
		        if (PinchCamera.orthographicSize > START_PINCH_CAMERA_ORTHO_SIZE) {
		            PinchCamera.orthographicSize = START_PINCH_CAMERA_ORTHO_SIZE;
					pinched = false; //We restart orthographic camera size.
		        }
		    } else {
                // Any touch count other than two, including zero, falls through to panning.
                MoveCamera();
		    }
		}
	}
	
    /// <summary>
    /// Анимация зума камеры. Делает  плавное приближение камеры до максимального значения 
	/// в <see cref="pinchCamera"/>.
    /// </summary>
    public void AnimateZoom()
    {
        // Ignored while either animation runs. The animation starts from the current size, so a
        // partial pinch continues smoothly to 200.
        if (!animationZoomEnabled && PinchCamera && !mAnimationZoomBackEnabled)
        {
            animationZoomEnabled = true;
            animationZoomTimer = 0f;
            startOrthographicSize = PinchCamera.orthographicSize; 
        }
    }
	
	/// <summary>
	/// Animations the zoom back.
	/// </summary>
	public void AnimateZoomBack()
	{
		// Also ignored when the size already equals 383 by U.IsFloatsEquals, so a zoom-back never
		// starts with nothing to undo.
		if (!animationZoomEnabled && PinchCamera && !mAnimationZoomBackEnabled
			&& !U.IsFloatsEquals(PinchCamera.orthographicSize, START_PINCH_CAMERA_ORTHO_SIZE)){
			mAnimationZoomBackEnabled = true;
			mAnimationZoomBackTimer = 0f;
			mStartPinchCameraSize = PinchCamera.orthographicSize;
			mStartPinchCameraPosition = PinchCamera.transform.position;
		}
	}
	
	/// <summary>
	/// Zooms the animation.
	/// <remarks>
	/// Depends on type of the state(possible two states: on and back), we do one of zoom actions.
	/// </remarks>
	/// </summary>
	public void ZoomAnimation(){
		// Acts as a toggle: zooms back out when pinched, otherwise animates in to 200.
		if(pinched){
			AnimateZoomBack();
		} else {
			AnimateZoom();
		}
	}

	/// <summary>
	/// Карту в третьей комнате можно передвигать 
	/// На обещем плане мы должны как-то проверить, что передвинулось дальше ширину карте и в таком случае, 
	/// отображать пустой задний задник 
	/// </summary>
    protected void MoveCamera()
    {
        // Panning needs pinched and exactly one finger.
        if (pinched && Input.touchCount == 1)
        {
            // The first frame a finger is seen only arms moving. Motion starts on the next frame,
            // so the initial touch does not jump the camera.
            if (!moving)
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                {
                    moving = true;
                }
            }
            else
            {
                Touch touch = Input.GetTouch(0);
                if (touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Moved)
                {
                    // The camera moves against the finger, so the scene follows the drag. With
                    // koef 1, a 5-pixel drag moves the camera 5 units.
                    PinchCamera.gameObject.transform.position += new Vector3(-touch.deltaPosition.x, -touch.deltaPosition.y, 0f) * koef_of_moving_camera;
                }
                else
                {
                    // Ended or Canceled disarms moving, so a new touch needs one frame to arm
                    // again.
                    moving = false;
                }
            }
        }
    }
	
	/// <summary>
	/// Sets that camera already pinched, that allow us to start moving camera.
	/// </summary>
	public void SetPinched(){
		// Allows single-finger panning without a prior pinch or zoom animation.
		pinched = true;
	}
}
