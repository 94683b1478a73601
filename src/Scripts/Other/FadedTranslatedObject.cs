/*
 * Moves the object's localPosition in a straight line from start to end over time seconds by
 * building a legacy animation clip at run time; calls made while a move is running are ignored.
 */
using System.Collections;
using UnityEngine;
[AddComponentMenu("FC/Other/FadedTranslatedObject")]
[RequireComponent(typeof(Renderer))]
public class FadedTranslatedObject : MonoBehaviour {
	bool playing = false;
	public void startAnimation(Vector3 startPosition, Vector3 endPosition, float time){
		if(!playing) {
			playing = true;
			StartCoroutine(c_animation(startPosition,endPosition,time));
		}
	}
	
	
	IEnumerator c_animation(Vector3 start, Vector3 end, float time) {
		if(animation == null) {
			gameObject.AddComponent<Animation>();
		}
		// Removing the earlier clip stored under the same name lets each run replace it.
		AnimationClip old_clip = animation.GetClip("FadedTranslatedObject");
		if(old_clip) {
			animation.RemoveClip(old_clip);
		}
		// Each curve is linear from 0 to time seconds: with start.x 0, end.x 10 and time 2, x is 5
		// after 1 second.
		AnimationCurve xc = AnimationCurve.Linear(0,start.x, time, end.x);
		AnimationCurve yc = AnimationCurve.Linear(0,start.y, time, end.y);
		AnimationCurve zc = AnimationCurve.Linear(0,start.z, time, end.z);
		AnimationClip clip = new AnimationClip(); 
		clip.legacy = true; 
		clip.SetCurve("", typeof(Transform), "localPosition.x", xc); 
		clip.SetCurve("", typeof(Transform), "localPosition.y", yc); 
		clip.SetCurve("", typeof(Transform), "localPosition.z", zc);
		animation.AddClip(clip,"FadedTranslatedObject");
		animation.clip = clip;
		animation.Play("FadedTranslatedObject");
		yield return new WaitForSeconds(time);
		animation.Stop();
		playing = false;
	}
}
