/*
 * Builds and plays a 10-second linear animation clip at runtime that drifts the object from its
 * current local position. It adds an Animation component first if the object has none.
 */
using UnityEngine;

public class SlightlyMove : MonoBehaviour
{
    public void move()
    {
        if (!animation)
        {
            gameObject.AddComponent<Animation>();
        }
        {
            // Over 10 s, x moves left by a random 0 to 100 and y by a random -100 to 100, while z
            // stays put. Example: from (50, 20) the end point lies with x in [-50, 50] and y in
            // [-80, 120].
            AnimationCurve curveX = AnimationCurve.Linear(0, transform.localPosition.x, 10, transform.localPosition.x - Random.value * 100);
            AnimationCurve curveY = AnimationCurve.Linear(0, transform.localPosition.y, 10, transform.localPosition.y + (Random.value * 2 - 1) * 100);
            AnimationCurve curveZ = AnimationCurve.Linear(0, transform.localPosition.z, 10, transform.localPosition.z);

            // The scale curves hold 1 on every axis, so the clip keeps the scale at 1 while it
            // plays.
            AnimationCurve curveSX = AnimationCurve.Linear(0, 1, 10, 1);
            AnimationCurve curveSY = AnimationCurve.Linear(0, 1, 10, 1);
            AnimationCurve curveSZ = AnimationCurve.Linear(0, 1, 10, 1);

            AnimationClip clip = new AnimationClip();

            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.x", curveX);
            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.y", curveY);
            clip.SetCurve(string.Empty, typeof(Transform), "localPosition.z", curveZ);

            clip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveSX);
            clip.SetCurve(string.Empty, typeof(Transform), "localScale.y", curveSY);
            clip.SetCurve(string.Empty, typeof(Transform), "localScale.z", curveSZ);

            animation.AddClip(clip, "SlightlyMove");
            animation.Play("SlightlyMove");
        }
    }
}
