/*
 * Draws a horizontal line across a SpriteText that grows from left to right over a given time,
 * then calls a completion action. Setup measures the text and puts a two-vertex LineRenderer one
 * unit nearer in z. Update then slides the second vertex each frame. Nothing in this class starts
 * destroyCor, so removal depends on the caller.
 */
using UnityEngine;
using System.Collections;

// А нужно ли было делать отдельный класс для этой черты?... 
public class LineStrike : MonoBehaviour {
  private Vector3 startPosition;
  private Vector3 endPosition;
  
  private bool    started;
  private float   timer;
  private float   totalTime;
  private System.Action actionWhenCompleted;
  
  private LineRenderer lineRenderer;
  
  public void Setup(SpriteText sText, float time, System.Action actionWhenCompleted) {
    if (!started) {
      started = true;

      // The endpoints are the text's centre x plus or minus half its TotalWidth; a width of 200
      // centred at x 0 spans −100 to 100.
      startPosition = new Vector3(sText.transform.position.x - ((sText.TotalWidth / 2)), sText.transform.position.y, sText.transform.position.z - 1.0f);
      endPosition = new Vector3(sText.transform.position.x + ((sText.TotalWidth / 2)), sText.transform.position.y, sText.transform.position.z - 1.0f);
      timer = 0f;

      totalTime = time;

      this.actionWhenCompleted = actionWhenCompleted;
      
      lineRenderer  = GetComponent<LineRenderer>();
      lineRenderer.SetVertexCount(2);
      lineRenderer.SetPosition(0, startPosition);
      // Both vertices start at the left end, so the line begins with zero length.
      lineRenderer.SetPosition(1, startPosition);
    }
  }

  private void Update() {
    if (started) {
      timer += Time.deltaTime;

      // Vector3.Lerp clamps t to 0–1, so the end vertex stops exactly at endPosition, and the
      // completion action fires on the first frame where t reaches 1.
      float t = timer / totalTime;
      
      Vector3 point = Vector3.Lerp(startPosition, endPosition, t);
      
      lineRenderer.SetPosition(1, point);

      if (t >= 1.0f) {
        started = false;

        if (actionWhenCompleted != null) {
          actionWhenCompleted();
        }
      }
    }
  }

  public IEnumerator destroyCor() {
    yield return new WaitForSeconds(0.5f);

    Destroy(gameObject);
  }
}
