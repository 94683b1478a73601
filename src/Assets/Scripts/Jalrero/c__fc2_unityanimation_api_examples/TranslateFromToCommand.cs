/*
 * Moves its GameObject's local position from pStart to pEnd over pTime seconds with an ease-in-out
 * clip on the Animation component, adding that component when it is missing. Each call replaces
 * the previous translate_from_to clip, so a new call restarts the move with the new endpoints.
 */
using UnityEngine;

[AddComponentMenu("FC2/Translate from to command")]
public class TranslateFromToCommand : MonoBehaviour {

	public void Translate(Vector3 pStart, Vector3 pEnd, float pTime) {
		if(!animation) {
			gameObject.AddComponent<Animation>();
		}
		
		AnimationClip clip = animation.GetClip("translate_from_to");
		// remove existing clip
		if (clip) {
			animation.RemoveClip(clip);
		}
		
		// Each axis eases separately from time 0 to pTime. For example, x from 0 to 10 over 2
		// seconds starts slowly and slows again before reaching 10.
		AnimationCurve curveX = AnimationCurve.EaseInOut(0, pStart.x, pTime, pEnd.x);
		AnimationCurve curveY = AnimationCurve.EaseInOut(0, pStart.y, pTime, pEnd.y);
		AnimationCurve curveZ = AnimationCurve.EaseInOut(0, pStart.z, pTime, pEnd.z);
		
		clip = new AnimationClip();
		// The empty path makes the curves target this object's own Transform.
		clip.SetCurve("", typeof(Transform), "localPosition.x", curveX);
		clip.SetCurve("", typeof(Transform), "localPosition.y", curveY);
		clip.SetCurve("", typeof(Transform), "localPosition.z", curveZ);
		
		animation.AddClip(clip, "translate_from_to");
		animation.Play("translate_from_to");
	}
}
