/*
 * On Start, sets three EllipseObjects orbiting this object's position on different ellipses, in
 * opposite directions.
 */
using UnityEngine;
using System.Collections;

public class EllipseController: MonoBehaviour {
  public EllipseObject ellipse1;
  public EllipseObject ellipse2;
  public EllipseObject ellipse3;

  private void Start() {
    Setup();
  }

  public void Setup() {
    // The arguments are semi-axis x, semi-axis y, period in seconds and centre; ellipse3 has equal
    // axes, so it moves on a circle of radius 40.
    ellipse1.Setup(50.0f, 25.0f, 2.0f, transform.position, EllipseObject.Direction.CCW);
    ellipse2.Setup(40.0f, 15.0f, 1f, transform.position, EllipseObject.Direction.CW);
    ellipse3.Setup(40.0f, 40.0f, 1f, transform.position, EllipseObject.Direction.CW);
    
    StartCoroutine(DestroyCor());
  }
  
  public IEnumerator DestroyCor() {
    yield return new WaitForSeconds(10f);

  }
}
