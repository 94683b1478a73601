/*
 * Changes the object's x and y scale linearly to a target over a given time, leaving z untouched;
 * new requests are ignored while one is running.
 */
using UnityEngine;

[AddComponentMenu("FC/Effects/ScaleObjectTo")]
public class ScaleObjectTo : MonoBehaviour
{
    bool scaled;
    Vector2 scaleSpeed;
    float timer;
    float time;
	
    public void Scale(Vector2 targetScale, float time)
    {
        if (!scaled)
        {
            this.time = time;
            Vector2 currentScale = new Vector2(transform.localScale.x, transform.localScale.y);
            // Change per second; for example, scaling from 1 to 2 over 0.5 s gives 2 per second.
            scaleSpeed = (targetScale - currentScale) / time;
            timer = 0;

            scaled = true;
        }
    }

	void Update ()
    {
        if (scaled)
        {
            transform.localScale += new Vector3(scaleSpeed.x * Time.deltaTime, scaleSpeed.y * Time.deltaTime, 0);
            timer += Time.deltaTime;
            if (timer >= time)
            {
                scaled = false;
            }
        }
	}
}
