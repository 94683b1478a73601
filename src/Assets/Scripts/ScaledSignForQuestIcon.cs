/*
 * Pulses the object's scale every five seconds. On enable it builds a "ScaledPingPong" clip where
 * x and y grow from 0.5 to 1.2 and back to 0.5 over 0.6 seconds, with z held at 1. It then starts
 * a loop that plays the clip.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// This class scale minus sign for quest icon, when it´s done.
/// </summary>
public class ScaledSignForQuestIcon : MonoBehaviour
{
	void OnEnable()
	{
		AddAnimation();
		StartCoroutine(scaledProcess());
	}
	/// <summary>
	/// Adds the scale animation.
	/// </summary>
	private void AddAnimation(){
		
		Animation arrowAnim = this.SafeAnimation();
		AnimationClip clip = arrowAnim.GetClip("ScaledPingPong");
		if (clip)
		{
			// Removing a clip with the same name first means re-enabling replaces the clip instead
			// of adding a second one.
			arrowAnim.RemoveClip(clip);
		}
		
		// Create and set x animation.
		Keyframe[] kArrX = new Keyframe[3];
		kArrX[0] = new Keyframe(0.0f, 0.5f);
		kArrX[1] = new Keyframe(0.3f, 1.2f);
		kArrX[2] = new Keyframe(0.6f, 0.5f);
		AnimationCurve acArrX = new AnimationCurve(kArrX);
		
		// Create and set y animation.
		Keyframe[] kArrY = new Keyframe[3];
		kArrY[0] = new Keyframe(0.0f, 0.5f);
		kArrY[1] = new Keyframe(0.3f, 1.2f);
		kArrY[2] = new Keyframe(0.6f, 0.5f);
		AnimationCurve acArrY = new AnimationCurve(kArrY);
		
		Keyframe[] kArrZ = new Keyframe[3];
		kArrZ[0] = new Keyframe(0.0f, 1f);
		kArrZ[1] = new Keyframe(0.3f, 1f);
		kArrZ[2] = new Keyframe(0.6f, 1f);
		AnimationCurve acArrZ = new AnimationCurve(kArrZ);
		
		AnimationClip scaleClip = new AnimationClip();
		scaleClip.SetCurve("", typeof(Transform), "localScale.x", acArrX);
		scaleClip.SetCurve("", typeof(Transform), "localScale.y", acArrY);
		scaleClip.SetCurve("", typeof(Transform), "localScale.z", acArrZ);
		
		arrowAnim.AddClip(scaleClip, "ScaledPingPong");
	}
	
	IEnumerator scaledProcess()
	{
		while(true)
		{
			// The wait comes before each play, so the first pulse starts five seconds after
			// enabling. The loop runs until the coroutine stops, for example when the object is
			// disabled.
			yield return new WaitForSeconds(5.0f);
			animation.Play("ScaledPingPong");
		}
	}
}
