/*
 * Moves and scales transforms in timed steps through coroutines on one object kept across scene
 * loads. Each public animation builds parallel arrays of target positions, scales and end times,
 * and MoveAndScaleBySequence hands them to cor_MoveAndScale. That coroutine runs the steps in
 * order, interpolating each one from wherever the transform is when the step starts. It snaps the
 * transform to each step's targets and calls the completion action after the last step.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("FC/Effects/AnimationController")]
public class AnimationController : Singleton<AnimationController>
{
    static bool mStarted = false;

    /// <summary>
    /// The static flag keeps the first instance that wakes, across scene loads, and destroys any
    /// later copy.
    /// </summary>
    void Awake()
    {
        if (!mStarted)
        {
            mStarted = true;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void ScaleAndMoveTo(Transform t, Vector3 scale, Vector3 position, float time, Action actionWhenCompleted)
    {
        MoveAndScaleBySequence(t, new[] { position }, new[] { scale }, new[] { time }, actionWhenCompleted);
    }

    public void MoveAndScaleBySequence(Transform t, Vector3[] positions, Vector3[] scales, float[] times, Action actionWhenCompleted)
    {
        StartCoroutine(cor_MoveAndScale(t, positions, scales, times, actionWhenCompleted));
    }

    public void AnimateArc(GameObject go, Action actionWhenCompleted)
    {
        Vector3 start = go.transform.position;
        Vector3 end = start + Utility.GetRandomCircleAddition(150f);
        // The peak sits 150 units above the midpoint of start and end, so the object rises and
        // doubles its x and y scale by 0.4 s, then falls to the end and regains its scale by 0.9
        // s.
        Vector3 top = 0.5f * (start + end) + 150f * Vector3.up;
        Vector3 scale = go.transform.localScale;
        Vector3 bigScale = new Vector3(2f * scale.x, 2f * scale.y, scale.z);
        MoveAndScaleBySequence(go.transform, new[] { top, end }, new[] { bigScale, scale }, new[] { 0.4f, 0.9f }, actionWhenCompleted);
    }

    public void AnimatePingPong(GameObject go, Action actionWhenCompleted)
    {
        Vector3 position = go.transform.position;
        Vector3 scale = go.transform.localScale;
        Vector3 bigScale = new Vector3(2f * scale.x, 2f * scale.y, scale.z);
        MoveAndScaleBySequence(go.transform, new[] { position, position }, new[] { bigScale, scale }, new[] { 0.3f, 0.6f }, actionWhenCompleted);
    }

    public void PulseObject(Transform t, Vector3 from, Vector3 to, float time)
    {
        // Position stays put while the scale grows to `to` by time/2, then returns to `from` by
        // time, so each half takes time/2.
        MoveAndScaleBySequence(t, new[] { t.position, t.position }, new[] { to, from }, new[] { 0.5f * time, time }, null);
    }

    public void animateQuestObject(GameObject go)
    {
        AnimateArc(go, null);
    }

    IEnumerator cor_MoveAndScale(Transform t, Vector3[] positions, Vector3[] scales, float[] times, Action actionWhenCompleted)
    {
        float startTime = 0f;
        for (int i = 0; i < positions.Length; ++i)
        {
            Vector3 p0 = t.position;
            Vector3 s0 = t.localScale;
            // Times are end times counted from the start of the sequence: {0.3, 0.6} gives two
            // steps of 0.3 s each; a step with no positive duration skips interpolation and snaps.
            float duration = times[i] - startTime;
            float timer = 0f;
            while (timer < duration)
            {
                timer += Time.deltaTime;
                float k = Mathf.Clamp01(timer / duration);
                t.position = Vector3.Lerp(p0, positions[i], k);
                t.localScale = Vector3.Lerp(s0, scales[i], k);
                yield return null;
                // If the transform is destroyed during a step, the coroutine stops and the
                // completion action is never called.
                if (!t)
                    yield break;
            }
            t.position = positions[i];
            t.localScale = scales[i];
            startTime = times[i];
        }
        if (actionWhenCompleted != null)
            actionWhenCompleted();
    }
}
