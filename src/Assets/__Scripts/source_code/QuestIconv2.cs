/*
 * Shows one quest as an animated, tappable icon. Init stores the quest, adds the quest's own icon
 * prefab as a child and tints both by quest state. The Start methods only fill shared animation
 * fields and set mAnimated. Update then moves the icon each frame: along a quadratic Bezier curve
 * for In and Out, and along a straight line for Move. At the end it snaps to the target, runs the
 * optional callback and may destroy the icon. A tap opens the quest's info or reward panel, based
 * on quest state and, during the tutorial, the current stage.
 */
using System;
using PlayerQuestInfo = Framework.PlayerQuests.PlayerQuestInfo;
using UnityEngine;

public class QuestIconv2 : MonoBehaviour
{
    enum IconAnimationType
    {
        In,
        Move,
        Out
    }

    /// <summary>
    /// Pulsing red mark shown while the quest is completed but not rewarded; each call to
    /// AddExclMarkRed replaces it.
    /// </summary>
    GameObject exclRedInst;
    public Vector3 localPositionOfQuestImage = new Vector3(0, 0, -1);
    PlayerQuestInfo m_Quest;
    GameObject m_QuestIconView;
    /// <summary>
    /// Distance of the Bezier control point below the end point for In, and above it for Out.
    /// </summary>
    const float MID_POINT_Y_OFFSET = 200;

    #region Animation Parameters
    bool mAnimated = false;
    Vector3 mStartPoint;

    Vector3 mEndPoint;
    Vector3 mMidPoint;
    IconAnimationType mAnimationType;
    float mAnimationTime;
    /// <summary>
    /// Seconds since the current animation started; dividing it by mAnimationTime gives progress.
    /// </summary>
    float mTimer = 0;

    System.Action mAction;
    /// <summary>
    /// Set only by the bool overloads of StartIn and StartOut; when such an In or Out animation
    /// ends, the icon is destroyed.
    /// </summary>
    bool mDestroySelf = false;
    #endregion

    public bool IsQuest(string pQuestId)
    {
        // Returns false when Init has not supplied a quest; otherwise it compares id strings.
        if (m_Quest == null)
            return false;

        if (m_Quest.getId() == pQuestId)
            return true;

        return false;
    }

    public PlayerQuestInfo GetQuest()
    {
        return m_Quest;
    }

    public void UpdateIconView()
    {
        // Skipped when the quest had no icon prefab, since m_QuestIconView then stays null.
        if (GS.Player != null && m_QuestIconView)
        {
            if (PlayerQuestAPI.isQuestCompletedButNotRewarded(m_Quest.getId()))
            {
                // Both renderers turn full white to show that a reward is waiting.
                GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                m_QuestIconView.GetComponent<Renderer>().material.SetColor("_Color", new Color(1f, 1f, 1f, 1f));
                AddExclMarkRed();
            }
            else
            {
                // Every other state is dimmed to 0.59 grey.
                GetComponent<Renderer>().material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 1f));
                m_QuestIconView.GetComponent<Renderer>().material.SetColor("_Color", new Color(0.59f, 0.59f, 0.59f, 1f));
            }
        }
    }

    private void AddExclMarkRed()
    {
        // Any earlier mark is removed first, so repeated updates never stack marks.
        if (exclRedInst) {
            Destroy(exclRedInst);
            exclRedInst = null;
        }
        Vector3 exclPosition = new Vector3(39f, 67f, -2.2f);
        GameObject exclPrefab = null;
        string itemName = "Items/ExclMarkRed";
        U.LoadPrefabIfNeeded(ref exclPrefab, itemName);
        exclRedInst = Instantiate(exclPrefab) as GameObject;
        exclRedInst.transform.parent = this.transform;
        exclRedInst.transform.localPosition = exclPosition;
        Animation anim = exclRedInst.GetComponent<Animation>();
        if (!anim) {
            anim = exclRedInst.AddComponent<Animation>();
        }
        // An existing PulseMark clip is removed so the new clip can take its name.
        AnimationClip clip = anim.GetClip("PulseMark");
        if (clip) {
            anim.RemoveClip(clip);
        }
        // x and y go from the current scale to 1.3 at half a second and back at one second, while
        // z stays fixed; with a scale of 1 the mark pulses 1 → 1.3 → 1 each second.
        Keyframe[] keysX = { new Keyframe(0, exclRedInst.transform.localScale.x),
                              new Keyframe(0.5f, 1.3f),
                              new Keyframe(1, exclRedInst.transform.localScale.x)};
        Keyframe[] keysY = { new Keyframe(0, exclRedInst.transform.localScale.y),
                              new Keyframe(0.5f, 1.3f),
                              new Keyframe(1, exclRedInst.transform.localScale.y)};
        Keyframe[] keysZ = { new Keyframe(0, exclRedInst.transform.localScale.z),
                              new Keyframe(0.5f, exclRedInst.transform.localScale.z),
                              new Keyframe(1, exclRedInst.transform.localScale.z)};
        AnimationCurve curveX = new AnimationCurve(keysX);
        AnimationCurve curveY = new AnimationCurve(keysY);
        AnimationCurve curveZ = new AnimationCurve(keysZ);
        AnimationClip exclClip = new AnimationClip();
        exclClip.SetCurve(string.Empty, typeof(Transform), "localScale.x", curveX);
        exclClip.SetCurve(String.Empty, typeof(Transform), "localScale.y", curveY);
        exclClip.SetCurve(string.Empty, typeof(Transform), "localScale.z", curveZ);
        // Looping both the clip and the component keeps the pulse running until the mark is
        // destroyed.
        exclClip.wrapMode = WrapMode.Loop;
        anim.AddClip(exclClip, "PulseMark");
        anim.wrapMode = WrapMode.Loop;
        anim.Play("PulseMark");
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Vector3 pos = transform.TransformPoint(localPositionOfQuestImage);
        Gizmos.DrawSphere(pos, 5);
    }

    // Use this for initialization
	void Start ()
	{
	    // The Guid suffix gives each icon a unique name, which OnTouch relies on when it matches
	    // the tapped object's name.
	    name += Guid.NewGuid();
        this.SafeTapReceiver().SetTapHandler(OnTouch);
    }

    void Update()
    {
        if (!mAnimated)
            return;

        switch (mAnimationType)
        {
            case IconAnimationType.In:
                mTimer += Time.deltaTime;
                // With a one-second animation, t is 0.5 after half a second, and the position is
                // 0.25·start + 0.5·mid + 0.25·end.
                float t = GetNormTimer();
                transform.localPosition = GetBiziePoint(t);
                // The last frame can push t past 1, so the position is snapped exactly to
                // mEndPoint.
                if (t >= 1)
                {
                    transform.localPosition = mEndPoint;
                    mAnimated = false;
                    // Вызываем эвент если он есть
                    if (mAction != null)
                    {
                        // The callback is cleared after it runs, so it fires only once.
                        mAction();
                        mAction = null;
                    }

                    if (mDestroySelf)
                    {
                        mDestroySelf = false;
                        Destroy(gameObject);
                    }
                }
                break;
            case IconAnimationType.Move:
                mTimer += Time.deltaTime;
                float t1 = GetNormTimer();
                // Move follows a straight line and ignores mMidPoint.
                transform.localPosition = GetLinePoint(t1);
                if (t1 >= 1)
                {
                    transform.localPosition = mEndPoint;
                    mAnimated = false;
                    // Вызываем эвент если он есть
                    if (mAction != null)
                    {
                        mAction();
                        mAction = null;
                    }
                }
                break;
            case IconAnimationType.Out:
                mTimer += Time.deltaTime;
                float t2 = GetNormTimer();
                transform.localPosition = GetBiziePoint(t2);
                if (t2 >= 1)
                {
                    transform.localPosition = mEndPoint;
                    mAnimated = false;
                    // Вызываем эвент если он есть
                    if (mAction != null)
                    {
                        mAction();
                        mAction = null;
                    }

                    if (mDestroySelf)
                    {
                        mDestroySelf = false;
                        Destroy(gameObject);
                    }
                }
                break;
        }
    }

    #region Init


    public void Init(PlayerQuestInfo pQuest)
    {
        m_Quest = pQuest;
        CreateQuestIcon();
        UpdateIconView();
    }

    void CreateQuestIcon()
    {
        GameObject prefab = m_Quest.getQuestData().getIconPrefab();
        if (prefab)
        {
            m_QuestIconView = Instantiate(prefab) as GameObject;
            m_QuestIconView.transform.parent = transform;
            m_QuestIconView.transform.localPosition = localPositionOfQuestImage;
        }
    }

    #endregion

    #region Animation Methods
    float GetNormTimer()
    {
        // A zero duration gives float infinity here, so that animation finishes on its first
        // frame.
        return mTimer/mAnimationTime;
    }

    Vector3 GetBiziePoint(float t)
    {
        // Quadratic Bezier: t = 0 gives mStartPoint, t = 1 gives mEndPoint, and mMidPoint bends
        // the path toward itself.
        return (1 - t) * (1 - t) * mStartPoint + 2 * (1 - t) * t * mMidPoint + t * t *  mEndPoint;
    }

    Vector3 GetLinePoint(float t)
    {
        return mStartPoint + t * (mEndPoint - mStartPoint);
    }

    public void StartIn(Vector3 pStartPoint, Vector3 pEndPoint, float pAnimationTime, System.Action pAction)
    {
        this.mStartPoint = pStartPoint;
        this.mEndPoint = pEndPoint;
        // The control point is 200 units below the target, so the icon arrives moving upward into
        // place.
        this.mMidPoint = pEndPoint - Vector3.up*MID_POINT_Y_OFFSET;
        this.mAnimationTime = pAnimationTime;
        mAnimationType = IconAnimationType.In;

        // Each Start method jumps to its start point and overwrites any animation still running.
        transform.localPosition = mStartPoint;
        mAction = pAction;

        mTimer = 0;

        mAnimated = true;
    }

    public void StartIn(Vector3 pStartPoint, Vector3 pEndPoint, float pAnimationTime, bool destroySelf)
    {
        this.mStartPoint = pStartPoint;
        this.mEndPoint = pEndPoint;
        this.mMidPoint = pEndPoint - Vector3.up * MID_POINT_Y_OFFSET;
        this.mAnimationTime = pAnimationTime;
        mAnimationType = IconAnimationType.In;

        transform.localPosition = mStartPoint;
        // This overload runs no callback.
        mAction = null;
        mDestroySelf = destroySelf;

        mTimer = 0;

        mAnimated = true;
    }

    public void StartMove(Vector3 pStartPoint, Vector3 pEndPoint, float pAnimationTime, System.Action pAction)
    {
        this.mStartPoint = pStartPoint;
        this.mEndPoint = pEndPoint;
        this.mAnimationTime = pAnimationTime;
        mAnimationType = IconAnimationType.Move;

        transform.localPosition = mStartPoint;
        mAction = pAction;

        mTimer = 0;

        mAnimated = true;
    }

    public void StartOut(Vector3 pStartPoint, Vector3 pEndPoint, float pAnimationTime, System.Action pAction)
    {
        this.mStartPoint = pStartPoint;
        this.mEndPoint = pEndPoint;
        // The control point is 200 units above the target; for an end at y 330 it sits at y 530.
        this.mMidPoint = pEndPoint + Vector3.up*MID_POINT_Y_OFFSET;
        this.mAnimationTime = pAnimationTime;
        mAnimationType = IconAnimationType.Out;

        transform.localPosition = mStartPoint;
        mAction = pAction;

        mTimer = 0;

        mAnimated = true;
    }

    public void StartOut(Vector3 pStartPoint, Vector3 pEndPoint, float pAnimationTime, bool destroySelf)
    {
        this.mStartPoint = pStartPoint;
        this.mEndPoint = pEndPoint;
        this.mMidPoint = pEndPoint + Vector3.up * MID_POINT_Y_OFFSET;
        this.mAnimationTime = pAnimationTime;
        mAnimationType = IconAnimationType.Out;

        transform.localPosition = mStartPoint;
        mDestroySelf = destroySelf;
        mAction = null;

        mTimer = 0;

        mAnimated = true;
    }
    #endregion

    void OnTouch(Vector2 position)
    {
        // Ignores a tap that hits another object or comes while a dialog is active or modal.
        if (Utility.MCObjName(position) != name || Utility.ExistActiveDialog || Utility.ExistModalDialog)
            return;

        if (!TutorialController.TutorialEnabled())
        {
            Debug.Log(m_Quest.getId());
            // Started quests open the info panel and quests completed but not rewarded open the
            // reward panel; any other state is only logged.
            if (PlayerQuestAPI.isQuestStarted(m_Quest.getId()))
            {
                Utility.SetActiveDialogWithoutDark();

                GameObject inst = Instantiate(m_Quest.getQuestData().getInfoPanelPrefab(), new Vector3(0, 0, -25),
                    Quaternion.identity) as GameObject;

                inst.GetComponent<QuestInfoPanel>().Setup(m_Quest);
                inst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }
            else if (PlayerQuestAPI.isQuestCompletedButNotRewarded(m_Quest.getId()))
            {
                Utility.SetActiveDialogWithoutDark();

                GameObject inst = Instantiate(m_Quest.getQuestData().getRewardPanelPrefab(), new Vector3(0, 0, -25),
                    Quaternion.identity) as GameObject;

                inst.GetComponent<QuestCompletedPanel>().Setup(m_Quest);
                inst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }
            else
            {
                Debug.Log(m_Quest.getState() + ":" + m_Quest.isRewarded());
            }
        }
        else
        {
            // During the tutorial a panel opens only at the matching stage: the info panel at
            // CLICK_ON_QUEST_ICON, the reward panel at SHOW_QUEST_COMPLETED_ICONS.
            if (TutorialController.GetSingleton().GetStage() == TutorialStages.CLICK_ON_QUEST_ICON && PlayerQuestAPI.isQuestStarted(m_Quest.getId()))
            {
                Utility.SetActiveDialogWithoutDark();

                GameObject inst = Instantiate(m_Quest.getQuestData().getInfoPanelPrefab(), new Vector3(0, 0, -25),
                    Quaternion.identity) as GameObject;

                inst.GetComponent<QuestInfoPanel>().Setup(m_Quest);
                inst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }

            if (TutorialController.GetSingleton().GetStage() == TutorialStages.SHOW_QUEST_COMPLETED_ICONS && PlayerQuestAPI.isQuestCompletedButNotRewarded(m_Quest.getId()))
            {
                Utility.SetActiveDialogWithoutDark();

                GameObject inst = Instantiate(m_Quest.getQuestData().getRewardPanelPrefab(), new Vector3(0, 0, -25),
                    Quaternion.identity) as GameObject;

                inst.GetComponent<QuestCompletedPanel>().Setup(m_Quest);
                inst.GetComponent<UIPanel>().StartTransition("Bring In Forward");
            }
        }
    }
}
