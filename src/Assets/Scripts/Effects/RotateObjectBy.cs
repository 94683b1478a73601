/*
 * Spins the object about its local z axis by a given number of degrees over a given time at a
 * constant rate; new requests are ignored while a spin is running.
 */
using UnityEngine;

[AddComponentMenu("FC/Effects/RotateObjectBy")]
public class RotateObjectBy : MonoBehaviour
{
    bool rotationStarted = false;
    float rotationSpeed;
    float timer;
    float time;

    public void Rotate(float angle, float time)
    {
        if(!rotationStarted)
        {
            this.time = time;
            // RotateAroundLocal takes radians; for example, 90° over 0.5 s gives π rad/s.
            rotationSpeed = angle / time * Mathf.Deg2Rad;
            timer = 0;
            rotationStarted = true;
        }
    }

	void Update ()
    {
        if(rotationStarted)
        {
            transform.RotateAroundLocal(Vector3.forward, rotationSpeed * Time.deltaTime);
            timer += Time.deltaTime;
            if(timer >= time)
            {
                rotationStarted = false;
            }
        }
    }
}
