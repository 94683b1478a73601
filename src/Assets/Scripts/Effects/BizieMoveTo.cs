/*
 * Moves the object in its parent's space along a cubic Bézier curve from its current local
 * position to a target over a fixed time, keeping its own z. Move sets up the four control points
 * once, and Update advances along the curve each frame. At the end the optional callback runs, and
 * the object may destroy itself after a delay.
 */
using System;
using System.Collections;
using UnityEngine;

[AddComponentMenu("FC/Effects/BizieMoveTo")]
public class BizieMoveTo : MonoBehaviour
{
    Vector3 p0;
    Vector3 p1;
    Vector3 p2;
    Vector3 p3;
    float timer;
    bool started = false;
    float time;
    Action actionWhenCompleted;
    bool destroyThis;
    float destroyDelay;
	
    public void Move(Vector3 targetPosition, float time, float bizzieParam = 100, Action actionWhenCompleted = null, bool destroy = false, float destroyDelay = 0.1f)
    {
        // Calls made while a move is running are ignored.
        if(!started)
        {
            this.destroyDelay = destroyDelay;
            this.destroyThis = destroy;
            this.actionWhenCompleted = actionWhenCompleted;
            this.time = time;
            p0 = transform.localPosition;
            p3 = new Vector3(targetPosition.x, targetPosition.y, transform.localPosition.z);

            float d = (p3 - p0).magnitude;
            Vector3 n = (p3 - p0).normalized;
            // rn is perpendicular to the path in the x-y plane. Example: from (0,0) to (300,0),
            // n=(1,0,0) and rn=(0,-1,0), so with bizzieParam 100, p1≈(100,-100) and p2=(240,150).
            // This gives an S-shaped curve that bends first one way, then 1.5 times as far the
            // other. If start equals target, n is zero and all four points coincide.
            Vector3 rn = Vector3.Cross(n, Vector3.forward);
            p1 = p0 + n * 0.333f * d + rn * bizzieParam;
            p2 = p0 + n * 0.8f * d - rn * bizzieParam * 1.5f;
            timer = 0;

            started = true;
        }
    }

	void Update ()
    {
        if(started)
        {
            timer += Time.deltaTime;
            float t = timer / time;
            if(t >= 1)
            {
                started = false;
                if(actionWhenCompleted != null)
                {
                    actionWhenCompleted();
                }
                if(destroyThis)
                {
                    StartCoroutine(DestroyCor());
                }
                return;
            }

            // cubic bizzie
            float one_t_1 = (1 - t) * (1 - t) * (1 - t);
            // Cubic Bernstein weights; they sum to 1, so t=0 gives p0 and t=1 would give p3.
            float one_t_2 = 3 * t * (1 - t) * (1 - t);
            float t_2 = 3 * t * t * (1 - t);
            float t_1 = t * t * t;

            transform.localPosition = one_t_1 * p0 + one_t_2 * p1 + t_2 * p2 + t_1 * p3;
        }
    }

    IEnumerator DestroyCor()
    {
        yield return new WaitForSeconds(destroyDelay);
        Destroy(gameObject);
    }

    void OnDrawGizmos()
    {
        if(Application.isPlaying && started)
        {
            Gizmos.color = Color.red;
            Gizmos.DrawSphere(p0, 5);
            Gizmos.DrawSphere(p1, 5);
            Gizmos.DrawSphere(p2, 5);
            Gizmos.DrawSphere(p3, 5);
        }
        
    }
}
