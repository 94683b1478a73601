/*
 * Carries a particle emitter around a circle centred on its parent's origin for a set time, then
 * stops emitting and destroys itself. StartMoving fixes radius, angular speed, start angle,
 * direction and z once, and places the object at the start angle. Each Update advances the angle
 * by the elapsed time. When the moving time is reached, it turns off every emitter on the object
 * and its children and waits 3 s before destroying it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[AddComponentMenu("FC/Effects/MoveByCircleEffect")]
[RequireComponent(typeof(ParticleEmitter))]
public class MoveByCircleEffect : MonoBehaviour
{
    float mDegForSeconds;
    float mTotalAngle;
    int mDirection;

    float mTimer;
    float mRadius;

    float mZ;
    float mMovingTime;

    bool mStarted;

    public void StartMoving(float pCircleRadius, float pCirclePeriod, float pMovingTime, float pStartAngle, int pDirection, float pZ)
    {
        if(!mStarted)
        {
            mRadius = pCircleRadius;
            // Degrees per second; a 2 s period gives 180°/s.
            mDegForSeconds = 360.0f / pCirclePeriod;
            mMovingTime = pMovingTime;
            mTotalAngle = pStartAngle;            
            mZ = pZ;
            transform.localPosition = get_pos_for_angle(pStartAngle);
            mDirection = pDirection;

            mTimer = 0;

            mStarted = true;
        }
    }

    void Update()
    {        
        if (mStarted)
        {
            mTimer += Time.deltaTime;

            // Any nonzero direction makes the angle increase; zero makes it decrease.
            if (mDirection != 0)
                ccw_step();
            else
                cw_step();
        }
    }

    void ccw_step()
    {
        float deltaAngle = mDegForSeconds * Time.deltaTime; 
        mTotalAngle += deltaAngle;
        transform.localPosition = get_pos_for_angle(mTotalAngle);

        if (mTimer >= mMovingTime)
        {
            mStarted = false;
            stop_emitters();
            StartCoroutine(c_destroying());
        }
    }

    void cw_step()
    {
        float deltaAngle = mDegForSeconds * Time.deltaTime; 
        mTotalAngle -= deltaAngle;
        transform.localPosition = get_pos_for_angle(mTotalAngle);

        if (mTimer >= mMovingTime)
        {
            mStarted = false;
            stop_emitters();
            StartCoroutine(c_destroying());
        }
    }

    Vector3 get_pos_for_angle(float angle)
    {
        float x = mRadius * Mathf.Cos(angle * Mathf.Deg2Rad);
        float y = mRadius * Mathf.Sin(angle * Mathf.Deg2Rad);
        float z = mZ;

        return new Vector3(x, y, z);
    }

    IEnumerator c_destroying()
    {
        yield return new WaitForSeconds(3.0f);

        Destroy(gameObject);
    }

    /// <summary>
    /// GetComponentsInChildren also returns this object's own emitter; particles already emitted
    /// get the 3 s wait before the object goes away.
    /// </summary>
    void stop_emitters()
    {
        ParticleEmitter[] emitters = GetComponentsInChildren<ParticleEmitter>();
        for (int i = 0; i < emitters.Length; i++)
            emitters[i].emit = false;
    }
}
