/*
 * Emits rings of particles through the legacy particle emitter: three bursts 0.4 s apart. The
 * object then destroys itself once the longest possible particle lifetime plus one second has
 * passed. Emit with arguments overwrites the ring settings before starting; calling Setup alone
 * emits a single burst.
 */
using UnityEngine;
using System.Collections;


public class CircleParticles : MonoBehaviour {
  private float   startRadius = 10.0f;
  private int     count       = 100;
  private float   maxSpeed    = 20.0f;
  private float   maxLifeTime = 3.0f;
  private Color   particlesColor = Color.blue;
  private float   size        = 5.0f;

  public void Setup() {
    float angle = 0.0f;

    for (int i = 0; i < count; i++) {
      // The angle advances before each particle is placed, so with count 100 the steps are 3.6°,
      // running from 3.6° to 360°. A count of 0 emits nothing.
      angle += (360.0f / count) * Mathf.Deg2Rad;

      Vector3 position = new Vector3(startRadius * Mathf.Cos(angle), startRadius * Mathf.Sin(angle), 0);
      Vector3 currentPosition = transform.position + position;

      // Each particle moves radially outward at a random speed from 0 to maxSpeed and lives a
      // random fraction of maxLifeTime.
      particleEmitter.Emit(currentPosition, position.normalized * maxSpeed * Random.value,
        size, (Random.value) * maxLifeTime, particlesColor);
    }
  }

  private IEnumerator EmitParticles() {
    Setup();

    yield return new WaitForSeconds(0.4f);

    Setup();

    yield return new WaitForSeconds(0.4f);

    Setup();

    // Waiting maxLifeTime + 1 lets particles from the last burst expire before the emitter is
    // destroyed.
    yield return new WaitForSeconds(maxLifeTime + 1f);

    Destroy(gameObject);
  }

  public void Emit() {
    StartCoroutine(EmitParticles());
  }

  public void Emit(Color particlesColor, float startRadius = 10.0f, int pCount = 100, float pMaxSpeed = 20.0f, float pMaxLifeTime = 3.0f, float pSize = 5.0f) {
    this.startRadius    = startRadius;

    count               = pCount;
    maxSpeed            = pMaxSpeed;
    maxLifeTime         = pMaxLifeTime;
    size                = pSize;

    this.particlesColor = particlesColor;
    StartCoroutine(EmitParticles());
  }
}
