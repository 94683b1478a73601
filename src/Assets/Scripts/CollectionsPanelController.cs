/*
 * Opens and closes the collections panel with the "Bring In Forward" and "Dismiss Forward"
 * transitions. It tracks whether the panel is visible and whether a transition is running. The
 * visible flag changes only when a transition calls back, and animated blocks new show or hide
 * requests until then. Effects queued by trades wait in a list and are emitted once the panel
 * finishes hiding.
 */
using UnityEngine;
using System.Collections.Generic;

public class CollectionsPanelController : MonoBehaviour, IPanelController {

    public UIPanel collectionsPanel;
    public UIButton collectionButton;
    public UIButton closeButton;
    
    public GameObject friendsPanelPrefab;

    void Start () {
        collectionButton.SetValueChangedDelegate(delegate(IUIObject btn) {
            ShowCollectionPanel();
        });
        closeButton.SetValueChangedDelegate(delegate(IUIObject cb) {
            HideCollectionPanel();
        });
    }

    public void ShowCollectionPanel()
    {
        // Opens only when the panel is hidden and idle, the game is in common mode, the tools
        // dialog is closed, and no modal or active dialog exists. The first opening loads the
        // current collection page once, and every opening refreshes the wishlist.
        if(!IsVisible && Utility.gm == GameMode.Common && !Utility.ToolsDialogVisible && !animated && !Utility.ExistModalDialog && !Utility.ExistActiveDialog)
        {
            Utility.SetActiveDialog();
            collectionsPanel.GetComponentInChildren<CollectionsPanel>().FirstLoad();
            CollectionsUtils.InstanceOf<WishlistArea>().LoadPage();
            Show(null);
        }
    }

    public void HideCollectionPanel()
    {
        if(IsVisible && !animated)
        {
            Hide(null);
        }
    }

    bool animated = false;
    public bool Animated {
        get { 
            return animated;
        }
    }

    public void Show(System.Action actionCompleted)
    {
        animated = true;
        Utility.SetActiveDialog();
        // Runs on the transition callback. Until then IsVisible stays false and animated stays
        // true.
        collectionsPanel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            animated = false;
            visible = true;
            if(actionCompleted != null)
                actionCompleted();
        });
        collectionsPanel.StartTransition("Bring In Forward");
    }

    public void Hide(System.Action actionCompleted)
    {
        animated = true;
        collectionsPanel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
            animated = false;
            visible = false;
            // The active-dialog flag is released, and queued effects are emitted, only after the
            // dismiss transition ends.
            Utility.DisableActiveDialog();
            EmitCollectionEffects();
            if(actionCompleted != null)
                actionCompleted();
        });
        collectionsPanel.StartTransition("Dismiss Forward");
    }

    bool visible = false;
    public bool IsVisible {
        get { 
            return visible;
        }
    }

    static CollectionsPanelController _inst;
    public static CollectionsPanelController Instance {
        get {
            // Looked up lazily and cached. It is searched again whenever the cached reference is
            // null or its object has been destroyed.
            if(!_inst) {
                _inst = GS.FindObj<CollectionsPanelController>();
            }
            return _inst;
        }
    }


    List<CollectionEffect> queuedEffects = new List<CollectionEffect>();
    public void AddCollectionEffect(CollectionEffect effect)
    {
        queuedEffects.Add(effect);
    }

    private void EmitCollectionEffects()
    {
        // If no EffectsController exists, the queue is kept for the next hide. After emitting, the
        // queue is replaced with an empty list.
        if(queuedEffects != null && Singleton<EffectsController>.GetSingleton()) {
            foreach(var effect in queuedEffects) {
                Singleton<EffectsController>.GetSingleton().EmitEffect(effect);
            }
            queuedEffects = new List<CollectionEffect>();
        }
    }
}
