/*
 * Pulses this object's scale with an animation clip built at run time, stops it after a given time
 * and then runs an optional callback.
 */
using System;
using System.Collections;
using UnityEngine;

public class PulseScaleObject : MonoBehaviour
{

    public void StartPulse(Vector3 start, Vector3 end, float time, Action actionWhenStopped)
    {
        StartCoroutine(startPulse(start, end, time, actionWhenStopped));
    }

    IEnumerator startPulse(Vector3 startScale, Vector3 endScale, float time, Action actionWhenStopped)
    {
        Animation animation = this.SafeAnimation();

        // Removing any earlier clip named Pulse means each call plays a freshly built curve.
        AnimationClip oldClip = animation.GetClip("Pulse");
        if (oldClip)
        {
            animation.RemoveClip(oldClip);
        }


        // Each curve eases from start to end over one second, and with ping-pong wrapping it
        // swings back and forth one leg per second until Stop.
        AnimationCurve xc = AnimationCurve.EaseInOut(0f, startScale.x, 1, endScale.x);
        AnimationCurve yc = AnimationCurve.EaseInOut(0f, startScale.y, 1, endScale.y);
        AnimationCurve zc = AnimationCurve.EaseInOut(0f, startScale.z, 1, endScale.z);

        AnimationClip clip = new AnimationClip();
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", xc);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", yc);
        clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", zc);
        clip.wrapMode = WrapMode.PingPong;
        animation.wrapMode = WrapMode.PingPong;
        animation.AddClip(clip, "Pulse");
        animation.Play("Pulse");


        // The callback runs only after this wait, and if the object is destroyed first the
        // coroutine ends and the callback never runs.
        yield return new WaitForSeconds(time);
        animation.Stop();

        if (actionWhenStopped != null)
        {
            actionWhenStopped();
        }
    }
}
