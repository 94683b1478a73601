/*
 * Flies the object from a start point to an end point along a quadratic Bézier curve in 0.3 s.
 * After 0.4 s more, it tells each FlyParticlesCompletedHandler returned by U.FindObjectsOfType
 * that the flight for its SearchObjectInfo is done, then destroys itself. StartMoving fixes the
 * control point once; Update samples the curve before advancing the timer.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("FC/Effects/LineParticles")]
public class LineParticles : MonoBehaviour
{
    bool mAnimated;
    Vector3 mStartPoint;
    Vector3 mEndPoint;
    float mAnimationTime = 0.3f;
    float mAnimationTimer;
    Vector3 mMidPoint;

    SearchObjectInfo mSearchObjectInfo;
    
    public void StartMoving(Vector3 start, Vector3 end, SearchObjectInfo pSearchObjectInfo)
    {
        mAnimated = true;
        mStartPoint = start;
        mEndPoint = end;
        mMidPoint = getMidBiziePoint();
        mAnimationTimer = 0;
        mSearchObjectInfo = pSearchObjectInfo;
    }

    void Update()
    {
        if (mAnimated)
        {
            float t = mAnimationTimer / mAnimationTime;

            Vector3 p = (1 - t) * (1 - t) * mStartPoint + 2 * t * (1 - t) * mMidPoint + t * t * mEndPoint;
            transform.position = p;

            mAnimationTimer += Time.deltaTime;
            if (mAnimationTimer >= mAnimationTime)
            {
                mAnimated = false;
                StartCoroutine(_destroying());
            }
        }
    }

    private IEnumerator _destroying()
    {
        yield return new WaitForSeconds(0.4f);

        var flyParticlesCompletedHandlers = U.FindObjectsOfType<FlyParticlesCompletedHandler>();
        for (int i = 0; i < flyParticlesCompletedHandlers.Length; ++i)
        {
            flyParticlesCompletedHandlers[i]. OnFlyParticlesCompleted(mSearchObjectInfo);
        }

        Destroy(gameObject);
    }

    /// <summary>
    /// Coefficients of the line a·x + b·y + c = 0 through start and end; (a, b) is perpendicular to
    /// the segment.
    /// </summary>
    void lineKoef(out float a, out float b, out float c)
    {
        a = mEndPoint.y - mStartPoint.y;
        b = mStartPoint.x - mEndPoint.x;
        c = mStartPoint.y * mEndPoint.x - mStartPoint.x * mEndPoint.y;
    }

    Vector3 getMidPoint()
    {
        Vector3 d = (mEndPoint - mStartPoint).normalized;
        float len = (mEndPoint - mStartPoint).magnitude;

        return mStartPoint + 0.3f * len * d;
    }

    /// <summary>
    /// The control point sits 30% along the segment and is pushed sideways along the line's normal
    /// by 0.3×length times U.GetRandomUnit(). Example: start (0,0) and end (100,0) give a=0,
    /// b=-100, normal (0,-1,0) and base point (30,0). The control point is then (30, -30×that
    /// factor).
    /// </summary>
    Vector3 getMidBiziePoint()
    {
        Vector3 mp = getMidPoint();

        float a;
        float b;
        float c;

        lineKoef(out a, out b, out c);

        Vector3 n = new Vector3(a, b, 0).normalized;

        float len = (mEndPoint - mStartPoint).magnitude;

        return mp + 0.3f * len * n * U.GetRandomUnit();
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        Gizmos.DrawSphere(mStartPoint, 5);
        Gizmos.DrawSphere(mEndPoint, 5);

        Gizmos.DrawSphere(getMidBiziePoint(), 5);
    }
}
