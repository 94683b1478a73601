/*
 * Animates this object's scale from a start value to an end value over a set time while turning it
 * about its forward axis by the given total degrees, then sends OnZoomCompleted to its components.
 * A call to StartTransform while an animation runs is ignored.
 */
using UnityEngine;

public class ObjectZoomRotater : MonoBehaviour
{
    private bool  mStarted = false;
    
    private Vector3 mStartScale = Vector3.zero;
    private Vector3 mEndScale = Vector3.zero;
    
    private float mAnimationTime = 0;
    private float mAnimationTimer = 0;
    
	private float mRotation = 0;
	
    public void StartTransform(float rotation, Vector3 pStartScale, Vector3 pEndScale, float pAnimationTime)
    {
        if (mStarted)
            return;
        mStarted = true;
        
        mStartScale = pStartScale;
        mEndScale = pEndScale;
        
        this.mAnimationTime = pAnimationTime;
		this.mRotation = rotation;
        
        transform.localScale = pStartScale;
        
        this.mAnimationTimer = 0;
    }
	
    void Update()
    {
        if (mStarted)
        {
            mAnimationTimer += Time.deltaTime;
            
            float rate = mAnimationTimer / mAnimationTime;
			// Rotation is spread as degrees per second; for example, 90 over 0.5 s turns 180
			// degrees each second. Lerp clamps rate, so the scale ends exactly at the end value.
			float newRotation = mRotation / mAnimationTime;
			
			transform.Rotate(Vector3.forward, newRotation * Time.deltaTime);
            
            Vector3 newScale = Vector3.Lerp(mStartScale, mEndScale, rate);
            transform.localScale = newScale;
            
            if (rate >= 1.0f)
            {
                mStarted = false;
                SendMessage("OnZoomCompleted", SendMessageOptions.DontRequireReceiver);
            }
        }
    }
    
}
