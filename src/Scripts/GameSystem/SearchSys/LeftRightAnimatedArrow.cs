/*
 * Makes an object sway left and right around its current local position. StartMoving replaces any
 * clip named UpDown with a new one that eases x from offsetLeft to the left to offsetRight to the
 * right over half a period, holding y and z. PingPong brings it back, so one full cycle takes
 * period seconds.
 */
using UnityEngine;

public class LeftRightAnimatedArrow : MonoBehaviour
{
	public float offsetLeft = 50.0f;
	
	public float offsetRight = 50.0f;

	public float period = 2.0f;

	public void StartMoving()
	{
		var animation = this.SafeAnimation();
		
		var oldClip = animation.GetClip("UpDown");
		if (oldClip)
		{
			animation.RemoveClip(oldClip);
		}
		
		// For example, x = 100 with the default values eases from 50 to 150 in 1 s and back in 1
		// s. The curves use the position at the moment of the call.
		var curveX = AnimationCurve.EaseInOut(0.0F, transform.localPosition.x - offsetLeft, 1.0F*period/2.0f, transform.localPosition.x + offsetRight);
		var curveY = AnimationCurve.EaseInOut(0.0F, transform.localPosition.y, 1.0F*period/2.0f, transform.localPosition.y);
		var curveZ = AnimationCurve.EaseInOut(0.0F, transform.localPosition.z, 1.0F*period/2.0f, transform.localPosition.z);
		
		var curveClip = new AnimationClip();
		curveClip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		curveClip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		curveClip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		curveClip.wrapMode = WrapMode.PingPong;
		animation.AddClip(curveClip, "UpDown");
		
		animation.wrapMode = WrapMode.PingPong;
		animation.Play("UpDown");
	}
}
