/*
 * Pages through collections one at a time, and the page count equals the number of parsed
 * collections. Each page fills four item slots (v0 to v3) and one collection slot (c0). Next and
 * previous wrap around at both ends and are ignored while a modal dialog is open. A trade succeeds
 * only when the user owns all four shown items. It then grants the collection, notifies every
 * CollectionChargedHandler, queues the collection's effect on the panel controller, plays
 * particles across the five slots, and reloads the page after one second.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System;

public class CollectionsPanel : MonoBehaviour {

    public CollectableObject v0;
    public CollectableObject v1;
    public CollectableObject v2;
    public CollectableObject v3;
    public UIButton tradeButton;
    public CollectionSlotObject c0;

    public MovingParticlesInfo movingParticlesInfo;

    public UIButton nextButton;
    public UIButton prevButton;

    /// <summary>
    /// Only LoadNext and LoadPrev change this value. LoadPage clamps its own copy of the page and
    /// never writes it back here.
    /// </summary>
    public int currentPage;

    private CollectableObject[] GetCollectableArray() {
        return new CollectableObject[] {v0, v1, v2, v3};
    }

    private void ResetAll()
    {
        CollectableObject[] colAr = GetCollectableArray();
        for(int i = 0; i < colAr.Length; i++) {
            colAr[i].Reset();
        }
        c0.Reset();
    }

    private int NumberPages
    {
        get
        {
            if(GS.resourceParser == null) return 0;

            return GS.resourceParser.Collections.Count;
        }
    }

    /// <summary>
    /// Forces a page into 0..NumberPages-1. For example, with 5 collections, 7 becomes 4 and -2
    /// becomes 0. With no collections the upper step gives -1, which the lower step turns into 0.
    /// </summary>
    private int ClampPage(int val)
    {
        if(val >= NumberPages) {
            val = NumberPages - 1;
        }
        if(val < 0) {
            val = 0;
        }

        return val;
    }

    public void LoadPage(int page)
    {
        if(GS.resourceParser == null)
            return;

        if(GS.UserInfo == null)
            return;
        
        // All slots are cleared first, so a slot with no item on this page stays empty.
        ResetAll();

        page = ClampPage(page);

        var curCol = GS.resourceParser.Collections[page];
        var invObjects = CollectionsUtils.GetCollectableObjectsForCollection(curCol);
        var colAr = GetCollectableArray();
        tradeButton.SetValueChangedDelegate(TradeCollection);
        // Each item goes to the slot named by its CollectionPos, not by its order in the list, so
        // positions must lie in 0..3. At most four items are used.
        for(int i = 0; i < Math.Min(4, invObjects.Length); i++) {
            colAr[invObjects[i].CollectionPos].Initialize(invObjects[i]);
        }

        c0.Initialize(curCol);
    }

    public void LoadNext()
    {
        // Wraps forward: with 3 collections, page 2 goes to 0.
        currentPage++;
        if(currentPage >= NumberPages) {
            currentPage = 0;
        }
        LoadPage(currentPage);
    }

    public void LoadPrev()
    {
        // Wraps backward: with 3 collections, page 0 goes to 2.
        currentPage--;
        if(currentPage < 0) {
            currentPage = NumberPages - 1;
        }
        LoadPage(currentPage);
    }

    public void LoadCurrent()
    {
        LoadPage(currentPage);
    }

    bool firstLoaded = false;
    /// <summary>
    /// Only the first call loads a page. Later calls leave whatever page is already shown.
    /// </summary>
    public void FirstLoad()
    {
        if(!firstLoaded) {
            firstLoaded = true;
            LoadCurrent();
        }
    }

    void OnEnable()
    {
        nextButton.SetValueChangedDelegate(delegate(IUIObject nb) {
            if(!Utility.ExistModalDialog) {
                LoadNext();
            }
        });
        prevButton.SetValueChangedDelegate(delegate(IUIObject pb) {
            if(!Utility.ExistModalDialog) {
                LoadPrev();
            }
        });

        GetComponent<IndexedEventHandler>().RegisterAction(OnIndexedEvent);    
    }

    /// <summary>
    /// Indices 0 to 3 pulse the item icons and index 4 pulses the collection icon, each from its
    /// current scale toward twice the unit scale. A slot without an icon is skipped.
    /// </summary>
    void OnIndexedEvent(int ind)
    {
        if(ind == 0 && v0.getViewObject())
            AnimationController.Instance.PulseObject(v0.getViewObject().transform, v0.getViewObject().transform.localScale, 2.0f * Vector3.one, 0.4f);
	    if(ind == 1 && v1.getViewObject())
            AnimationController.Instance.PulseObject(v1.getViewObject().transform, v1.getViewObject().transform.localScale, 2.0f * Vector3.one, 0.4f);
	    if(ind == 2 && v2.getViewObject())
            AnimationController.Instance.PulseObject(v2.getViewObject().transform, v2.getViewObject().transform.localScale, 2.0f * Vector3.one, 0.4f);
	    if(ind == 3 && v3.getViewObject())
            AnimationController.Instance.PulseObject(v3.getViewObject().transform, v3.getViewObject().transform.localScale, 2.0f * Vector3.one, 0.4f);
	    if(ind == 4 && c0.getViewObject())
            AnimationController.Instance.PulseObject(c0.getViewObject().transform, c0.getViewObject().transform.localScale, 2.0f * Vector3.one, 0.4f);
    }

    /// <summary>
    /// Set while the trade effect runs, so a second trade is refused during that second.
    /// </summary>
    bool inEffect = false;
    void CEffect() {
        inEffect = true;
        StartCoroutine(CreateCollectionEffect());
    }

    IEnumerator CreateCollectionEffect() {
        var mpPrefab = Resources.Load("Effects/MovingParticles", typeof(MovingParticles)) as MovingParticles;

        // Each path point is the slot's MovingParticlesPosition marker, moved one unit toward
        // negative z.
        var p1 = v0.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward * 1f;
        var p2 = v1.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward * 1f; 
        var p3 = v2.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward * 1f; 
        var p4 = v3.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward * 1f; 
        var p5 = c0.GetComponentInChildren<MovingParticlesPosition>().transform.position - Vector3.forward * 1f; 

        var inst = Instantiate(mpPrefab, p1, Quaternion.identity) as MovingParticles;
        movingParticlesInfo.point1 = p1;
        movingParticlesInfo.point2 = p2;
        movingParticlesInfo.point3 = p3;
        movingParticlesInfo.point4 = p4;
        movingParticlesInfo.point5 = p5;
        inst.Setup(movingParticlesInfo);

        // After one second the page is reloaded, so counts and tints reflect the new collection.
        // Trading is then allowed again.
        yield return new WaitForSeconds(1.0f);

        LoadCurrent();
        inEffect = false;
    }

    void TradeCollection(IUIObject obj)
    {
        // All four slots must hold owned items, and no effect may be running.
        if(GS.UserInfo.ContainsInventoryItem(v0.GetObjectInfo().PrefabId) &&
            GS.UserInfo.ContainsInventoryItem(v1.GetObjectInfo().PrefabId) &&
            GS.UserInfo.ContainsInventoryItem(v2.GetObjectInfo().PrefabId) &&
            GS.UserInfo.ContainsInventoryItem(v3.GetObjectInfo().PrefabId) && !inEffect)
        {
            GameState.setLastChargedCollectionId(c0.GetCollection().Id);
            SendChargeMessage(c0.GetCollection());
            GS.UserInfo.AddCollection(c0.GetCollection().Id);
            // The effect is only queued here. The controller emits it when the panel finishes
            // hiding.
            CollectionsPanelController.Instance.AddCollectionEffect(c0.GetCollection().Effect);
            CEffect();
        }
    }

    private void SendChargeMessage(Collection pCollection)
    {
        // Every CollectionChargedHandler found is told about the traded collection.
        var allobjs = GS.FindObjs<CollectionChargedHandler>();
        for(int i = 0; i < allobjs.Length; i++)
            allobjs[i].OnCollectionCharged(pCollection);
    }

    public void OnDrawGizmos()
    {
        Gizmos.DrawSphere(v0.transform.position, 3f);
        Gizmos.DrawSphere(v1.transform.position, 3f);
        Gizmos.DrawSphere(v2.transform.position, 3f);
        Gizmos.DrawSphere(v3.transform.position, 3f);
        Gizmos.DrawSphere(c0.transform.position, 3f);
    }
}
