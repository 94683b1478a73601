/*
 * Moves this object in local space from start to end, linearly over time seconds. It then stops
 * its particle emitter and destroys itself five seconds later, which gives existing particles time
 * to fade. Only the first Setup call takes effect.
 */
using UnityEngine;
using System.Collections;

public class MoveObjectFromTo : MonoBehaviour {
  private Vector3 start;
  private Vector3 end;

  private float   time;

  private bool    started;
  private float   currentTimer;

  public void Setup(Vector3 start, Vector3 end, float time) {
    if (!started) {
      started   = true;

      this.start= start;
      this.end  = end;
      this.time = time;

      currentTimer= 0f;

      transform.localPosition = start;
    }
  }

  private void Update() {
    if (started) {
      currentTimer += Time.deltaTime;

      // Lerp clamps t, so the object lands exactly on end on the last frame.
      float t = currentTimer / time;

      Vector3 point = Vector3.Lerp(start, end, t);

      transform.localPosition = point;

      if (t >= 1.0f) {
        started = false;

        StartCoroutine(destroyCor());
      }
    }
  }

  private IEnumerator destroyCor() {
    particleEmitter.emit = false;

    yield return new WaitForSeconds(5f);

    Destroy(gameObject);
  }
}
