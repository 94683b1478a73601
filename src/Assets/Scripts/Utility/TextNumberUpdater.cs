/*
 * Animates a SpriteText counter from one integer to another over a set time: UpdateFromTo arms it,
 * and Update advances it each frame until it lands on the exact target.
 */
using UnityEngine;

public class TextNumberUpdater : MonoBehaviour 
{
	bool mInUpdate = false;
	float mTimer = 0;
	float mDuration;
	float mOldValue;
	float mNewValue;
	float mSpeed;
	
	public void UpdateFromTo(int pOldValue, int pNewValue, float pDuration)
	{
		if(mInUpdate == true)
		{
			mInUpdate = false;
			SetTextToNumber(pOldValue);	
		}
		mDuration = pDuration;
		mTimer = 0;
		mOldValue = pOldValue;
		mNewValue = pNewValue;
		// Units per second. For 10 to 40 over 1.5 s this is 20, so after 0.75 s the text shows 25.
		// The cast in SetTextToNumber truncates values in between.
		mSpeed = (mNewValue - mOldValue) / mDuration;
		mInUpdate = true;
	}
	
	void SetTextToNumber(float val)
	{
		GetComponent<SpriteText>().Text = ((int)val).ToString();	
	}
	
	void Update()
	{
		if(mInUpdate == true)
		{
			mTimer += Time.deltaTime;
			
			float dP = mSpeed * mTimer;
			
			SetTextToNumber(mOldValue + dP);
			
			if(mTimer >= mDuration)
			{
				mInUpdate = false;
				SetTextToNumber(mNewValue);
			}
		}
	}
}
