/*
 * Moves the object around a closed loop of waypoints, spending pathTimes[i] seconds on the segment
 * that starts at point i. After each segment, every waypoint except the one just reached is moved
 * to a random offset within 100 units of its original position. OnEnable snapshots the originals
 * so that offsets never pile up.
 */
using UnityEngine;

public class MovedObjectAlongPoints : MonoBehaviour {
  public Vector3[] pathPoints;
  public float[]   pathTimes;

  private Vector3[] pathPointsCopy;
  
  private float   timer;
  private int     prevIndex   = 0;
  private int     nextIndex   = 1;
  private float   circleRadius= 100.0f;

  private void OnEnable() {
    pathPointsCopy = new Vector3[pathPoints.Length];

    for (int i = 0; i < pathPoints.Length; i++) {
      pathPointsCopy[i] = pathPoints[i];
    }
  }

  private void Update() {
    timer += Time.deltaTime;

    // pathTimes is indexed by prevIndex, so it needs at least as many entries as pathPoints.
    float t     = timer / pathTimes[prevIndex];
    transform.position = Vector3.Lerp(pathPoints[prevIndex], pathPoints[nextIndex], t);

    // Because Lerp clamps and the test is strict, the object rests on the target point until t
    // passes 1; the overshoot time is then dropped when timer is reset to 0.
    if (t > 1.0f) {
      prevIndex++;
      nextIndex++;

      if (prevIndex == pathPoints.Length) {
        prevIndex = 0;
      }

      if (nextIndex == pathPoints.Length) {
        nextIndex = 0;
      }

      timer = 0;

      // The point just reached keeps its position so the object continues from where it stands.
      // The offsets come from insideUnitCircle, so only x and y are jittered.
      for (int i = 0; i < pathPoints.Length; i++) {
        if (i != prevIndex) {
          pathPoints[i] = pathPointsCopy[i] + GetRandomOffset();
        }
      }
    }
  }

  private void OnDrawGizmos() {
    if (pathPoints != null) {
      Gizmos.color = Color.yellow;

      for (int i = 0; i < pathPoints.Length; i++) {
        Gizmos.DrawSphere(pathPoints[i], 3.0f);

        if (i - 1 >= 0) {
          Gizmos.DrawLine(pathPoints[i - 1], pathPoints[i]);
        }
      }
    }
  }

  private Vector3 GetRandomOffset() {
    return Random.insideUnitCircle * circleRadius;
  }
}
