/*
 * Moves this object around an ellipse centred on center, with semi-axis a along x and b along y,
 * completing one lap per period seconds. Only the first Setup call takes effect; later calls are
 * ignored, and Update does nothing until then.
 */
using UnityEngine;


public class EllipseObject : MonoBehaviour {
  public enum Direction {
    CCW,
    CW
  }

  [HideInInspector] public float a;
  [HideInInspector] public float b;
  [HideInInspector] public float period;
  [HideInInspector] public Vector3 center;

  private float t;
  private float angleSpeed;
  private bool  rotated;
  private Direction direction;

  public void Setup(float a, float b, float period, Vector3 center, Direction dir) {
    if (!rotated) {
      rotated = true;

      this.a      = a;
      this.b      = b;
      this.period = period;
      this.center = center;
      this.direction = dir;

      // A period of 2 gives π radians per second, so one lap takes 2 s.
      angleSpeed = 2 * Mathf.PI / period;
    }
  }

  private void Update() {
    if (rotated) {
      if (direction == Direction.CCW) {
        // The modulo applies to this frame's step, not to t, so t keeps accumulating; Cos and Sin
        // keep the position periodic regardless.
        t += Time.deltaTime * angleSpeed % (2 * Mathf.PI);
      } else {
        t -= Time.deltaTime * angleSpeed % (2 * Mathf.PI);
      }

      float x = a * Mathf.Cos(t);
      float y = b * Mathf.Sin(t);
      transform.position = center + new Vector3(x, y, 0);
    }
  }
}
