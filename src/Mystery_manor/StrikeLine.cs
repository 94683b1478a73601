/*
 * Draws a line across a SpriteText on the same object, growing from its left edge to its right
 * edge over a set time. StartStrike computes both endpoints and spawns a LineRenderer prefab with
 * both vertices at the start; it is ignored while a strike is running. Update then moves the
 * second vertex linearly each frame. When the line is done, it waits 0.2 s, calls
 * OnStrikeLineCompleted with the stored id on each StrikeLineCompletedHandler found, and destroys
 * the line object.
 */
using UnityEngine;
using System.Collections;

public class StrikeLine : MonoBehaviour
{
    private Vector3 mStartPosition;
    private Vector3 mEndPosition;
    private bool mStarted;
    private float mTimer;
    private float mTotalTime;
    private LineRenderer mLineRenderer;
    private SpriteText mSpriteText;
    private string mId = string.Empty;

    public void StartStrike(string pId, float pTime)
    {
        if (!mStarted)
        {
            mStarted = true;
            
            mSpriteText = GetComponent<SpriteText>();

            // Both points sit half the base height below the transform and 1 unit lower in z. For
            // example, position (10, 5, 0) with width 40 and height 8 gives (-10, 1, -1) to (30,
            // 1, -1).
            mStartPosition = new Vector3(transform.position.x - mSpriteText.TotalWidth * 0.5f, transform.position.y - mSpriteText.BaseHeight * 0.5f, transform.position.z - 1.0f);
            mEndPosition = new Vector3(transform.position.x + mSpriteText.TotalWidth * 0.5f, transform.position.y - mSpriteText.BaseHeight * 0.5f, transform.position.z - 1.0f);
            
            mTimer = 0.0f;
            mTotalTime = pTime;
            
            mId = pId;

            var renderer = Instantiate(U.GetLineStrikeRendererPrefab()) as GameObject;
            mLineRenderer = renderer.GetComponent<LineRenderer>();
            
            mLineRenderer.SetVertexCount(2);
            mLineRenderer.SetPosition(0, mStartPosition);
            mLineRenderer.SetPosition(1, mStartPosition);
        }
    }

    private void Update()
    {
        if (mStarted)
        {
            mTimer += Time.deltaTime;

            var normalized = mTimer / mTotalTime;

            // normalized can pass 1 on the last frame; Vector3.Lerp clamps it, so the line ends
            // exactly at mEndPosition.
            var lerped = Vector3.Lerp(mStartPosition, mEndPosition, normalized);

            mLineRenderer.SetPosition(1, lerped);

            if (normalized >= 1.0f)
            {
                mStarted = false;
                StartCoroutine(destroyLineRenderer());
            }
        }
    }

    private IEnumerator destroyLineRenderer()
    {
        yield return new WaitForSeconds(0.2f);

        var handlers = U.FindObjectsOfType<StrikeLineCompletedHandler>();

        for (int i = 0; i < handlers.Length; i++)
        {
            handlers[i].OnStrikeLineCompleted(mId);
        }

        Destroy(mLineRenderer.gameObject);
    }
}
