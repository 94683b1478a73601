/*
 * Plays a shrinking blue ring of particles at a start point and, part way through, launches a
 * LineParticles flight to an end point that carries the SearchObjectInfo along. StartParticles
 * flattens both points to z -51, caches the emitter and starts the burst coroutine. That coroutine
 * emits five rings 0.2 s apart and spawns the flight after the third. It then hands off to a
 * self-destroy delayed by one second.
 */
using System;
using UnityEngine;
using System.Collections;

[AddComponentMenu("FC/Effects/LightContour")]
public class LightContour : MonoBehaviour
{
    private ParticleEmitter mParticleEmitter;
    GameObject flyParticles = null;

    private Vector3 mStartPosition;
    private Vector3 mEndPosition;

    private SearchObjectInfo mSearchObjectInfo;

    int NUMBER_PARTICLES = 20;
    float PARTICLES_Z = -51;

    public void StartParticles(Vector3 pStartPosition, Vector3 pEndPosition, SearchObjectInfo pSearchObjectInfo)
    {
        mStartPosition = new Vector3(pStartPosition.x, pStartPosition.y, PARTICLES_Z);   
        mEndPosition = new Vector3(pEndPosition.x, pEndPosition.y, PARTICLES_Z);
        mSearchObjectInfo = pSearchObjectInfo;

        mParticleEmitter = GetComponent<ParticleEmitter>();

        StartCoroutine(_emitParticles());
    }

    private IEnumerator _emitParticles()
    {
        int i = 0;
        while (i < 5)
        {
            // Ring radii run 10, 8, 6, 4, 2 for i = 0..4.
            EmitParticles(10 - i * 2);
            yield return new WaitForSeconds(0.2f);

            // Reached after the third ring and its 0.2 s wait, so the flight starts about 0.6 s
            // in; the loop ends at 1.0 s and the object is destroyed at about 2.0 s.
            if (i == 2)
            {
                U.LoadPrefabIfNeeded(ref flyParticles, "Effects/FlyParticles");
                GameObject flyParticlesInstance = Instantiate(flyParticles, new Vector3(transform.position.x, transform.position.y, PARTICLES_Z), Quaternion.identity) as GameObject;

                Vector3 mcPoint = U.PC2MC(new Vector3(transform.position.x, transform.position.y, PARTICLES_Z));
                flyParticlesInstance.transform.position = new Vector3(mcPoint.x, mcPoint.y, PARTICLES_Z);

                // The flight's start point goes through U.PC2MC, while its end point is passed
                // exactly as stored.
                Vector3 mcStartPoint = U.PC2MC(mStartPosition);
                mcStartPoint = new Vector3(mcStartPoint.x, mcStartPoint.y, PARTICLES_Z);

                flyParticlesInstance.GetComponent<LineParticles>().StartMoving(mcStartPoint, mEndPosition, mSearchObjectInfo);
            }

            i++;
        }

        StartCoroutine(destroying());
    }

    IEnumerator destroying()
    {
        yield return new WaitForSeconds(1.0f);
        
        Destroy(gameObject);
    }

    private void EmitParticles(float radius)
    {
        float deltaAngle = 2 * Mathf.PI / NUMBER_PARTICLES;

        float angle = 0;
        for (int i = 0; i < NUMBER_PARTICLES; ++i)
        {
            float x = radius * Mathf.Cos(angle);
            float y = radius * Mathf.Sin(angle);

            // Only the direction is kept here. The radius sets how far from the start point each
            // particle appears, not its speed, which is 60 for every ring.
            Vector3 direction = new Vector3(x, y, 0).normalized;
            mParticleEmitter.Emit(mStartPosition + direction * radius, direction * 60, 15, 1, new Color(0, 98.0f / 255.0f, 1), 50, 50);
            angle += deltaAngle;
        }
    }

    float getRand11()
    {
        return UnityEngine.Random.value * 2 - 1;
    }
}
