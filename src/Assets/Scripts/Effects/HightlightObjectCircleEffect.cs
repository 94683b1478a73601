/*
 * Plays a two-burst ring of particles around a point, then removes itself. StartHighlight stores
 * the ring parameters and starts the coroutine. The coroutine emits once, waits 0.2×duration,
 * emits again, waits the full duration and destroys the object.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("FC/Effects/HightlightObjectCircleEffect")]
public class HightlightObjectCircleEffect : MonoBehaviour
{
    Vector3 mStartPosition;
    float mRadius;
    float mDuration;
    float mSpeed;

    public void StartHighlight(Vector3 position, float pStartRadius, float pDuration, float pSpeed)
    {
        mStartPosition = position;
        mRadius = pStartRadius;
        mDuration = pDuration;
        mSpeed = pSpeed;

        StartCoroutine(cor_EmitParticles());
    }

    void EmitParticles()
    {
        int numberOfParticles = 20;

        float angle = 0;
        float delta = 2 * Mathf.PI / numberOfParticles;

        for (int i = 0; i < numberOfParticles; ++i)
        {
            float x = mStartPosition.x + mRadius * Mathf.Cos(angle);
            float y = mStartPosition.y + mRadius * Mathf.Sin(angle);
            float z = mStartPosition.z;

            Vector3 position = new Vector3(x, y, z);
            // Velocity points radially outward; with a zero radius the position equals the centre
            // and the velocity is zero.
            Vector3 velocity = (position - mStartPosition).normalized * mSpeed;
            // Uses the object's legacy particleEmitter, with a particle lifetime of twice the
            // duration. Example: a duration of 1 gives bursts at 0 s and 0.2 s and destruction at
            // 1.2 s.
            particleEmitter.Emit(position, velocity, 10, mDuration * 2, Color.white);

            angle += delta;
        }
    }

    IEnumerator cor_EmitParticles()
    {
        EmitParticles();
        yield return new WaitForSeconds(mDuration * 0.2f);
        EmitParticles();
        yield return new WaitForSeconds(mDuration);

        Destroy(gameObject);
    }
}
