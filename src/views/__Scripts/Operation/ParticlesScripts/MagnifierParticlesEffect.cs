/*
 * Flies a particle object from start to end along a quadratic Bézier curve at a fixed 420 units
 * per second, with the control point pushed sideways by a random amount. Pinch is disabled while
 * the object moves. On arrival, pinch is re-enabled and emission stops. The search controller then
 * highlights the target, and an optional circle highlight spawns at the end point. The object is
 * destroyed three seconds later.
 */
using System.Collections;
using UnityEngine;
  
public class MagnifierParticlesEffect : MonoBehaviour {
  private const float speed = 420f;

  private bool      mAnimated;
  private Vector3 mStartPoint;
  private Vector3 mEndPoint;

  private float     mAnimationTimer;
  private float     mAnimationTime  = 0.5f;

  private Vector3     mMidPoint;

  private GameObject  mTarget;
  private bool      mStartedMovingWithHighlightEffect;

  public void StartMoving(Vector3 start, Vector3 end, GameObject target, bool pWithHightlightEffect) {
    mAnimated       = true;
    mStartPoint     = start;
    mEndPoint       = end;
    mMidPoint       = getMidBiziePoint();
    mAnimationTimer = 0.0f;
    mTarget         = target;

    // The duration comes from the distance: a path of 840 units takes 2 s.
    mAnimationTime  = (start - end).magnitude / speed;

    if (PinchController.Instance) {
      PinchController.Instance.DisablePinch();
    }

    mStartedMovingWithHighlightEffect = pWithHightlightEffect;
  }

  private void Update() {
    if (mAnimated) {
      float t = mAnimationTimer / mAnimationTime;

      // B(t) = (1−t)²·start + 2t(1−t)·control + t²·end. The position uses the timer before this
      // frame's increment, so the last drawn point has t just under 1.
      Vector3 position = ((1 - t) * (1 - t) * mStartPoint) + (2 * t * (1 - t) * mMidPoint) + (t * t * mEndPoint);

      transform.position  = position;
      mAnimationTimer     += Time.deltaTime;

      if (mAnimationTimer  >= mAnimationTime) {
        if (PinchController.Instance) {
          PinchController.Instance.EnablePinch();
        }

        mAnimated = false;

        StartCoroutine(_destroying());
      }
    }
  }

  /// <summary>
  /// These are the coefficients of the line ax + by + c = 0 through start and end; the vector (a,
  /// b) is normal to that line.
  /// </summary>
  private void lineKoef(out float a, out float b, out float c) {
    a = mEndPoint.y - mStartPoint.y;
    b = mStartPoint.x - mEndPoint.x;
    c = (mStartPoint.y * mEndPoint.x) - (mStartPoint.x * mEndPoint.y);
  }

  private Vector3 getMidPoint() {
    Vector3 a = (mEndPoint - mStartPoint).normalized;
    float mag = (mEndPoint - mStartPoint).magnitude;

    // This is the point 30% of the way from start to end.
    return mStartPoint + (0.3f * mag * a);
  }

  private Vector3 getMidBiziePoint() {
    float a, b, c;

    Vector3 midPoint = getMidPoint();
    lineKoef(out a, out b, out c);

    Vector3 n       = new Vector3(a, b, 0).normalized;
    float   mag     = (mEndPoint - mStartPoint).magnitude;

    // The control point is shifted along the normal by 30% of the path length, scaled by
    // U.GetRandomUnit(). For a path of 100 units, that is 30 units from start along the path,
    // offset by 30 times that factor.
    return midPoint + (0.3f * mag * n * U.GetRandomUnit());
  }

  private IEnumerator _destroying() {
    // Pinch is enabled again here as well as in Update, so it ends up on whichever path reaches
    // this point.
    if (PinchController.Instance) {
      PinchController.Instance.EnablePinch();
    }

    particleEmitter.emit = false;

    if (Singleton<SearchController>.GetSingleton(false)) {
      Singleton<SearchController>.GetSingleton (false).HightlightTarget(mTarget);
    }

    // The circle highlight spawns at the end point only when StartMoving was asked for it.
    if (mStartedMovingWithHighlightEffect) {
      GameObject effectPrefab = null;

      U.LoadPrefabIfNeeded(ref effectPrefab, "Effects/HightlightObjectCircleEffect");
      GameObject effectInst = Instantiate(effectPrefab, mEndPoint, Quaternion.identity) as
	GameObject;

      effectInst.GetComponent <HightlightObjectCircleEffect>().StartHighlight(mEndPoint, 40, 2, 40);
    }

    yield return new WaitForSeconds(3.0f);

    Destroy(gameObject);
  }
}
