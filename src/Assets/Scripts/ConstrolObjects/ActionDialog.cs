/*
 * Shows a modal confirmation dialog. The static show creates the dialog prefab only when no modal
 * dialog exists. init places a dark backdrop and plays the "Bring In Forward" panel transition.
 * Only after that transition ends does it fill in the text, spawn the given prefabs at their slots
 * and wire the two buttons. Either button plays "Dismiss Forward"; when that ends, the modal state
 * is cleared, the backdrop removed, the matching callback run and the dialog destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC/Dialogs/Action Dialog")]
public class ActionDialog : MonoBehaviour
{
    /// <summary>
    /// Local slot positions for the prefabs passed to init, matched by index, so it must hold at
    /// least as many entries as the prefab list. The same points are drawn as red gizmo spheres in
    /// the editor.
    /// </summary>
    public Vector3[] localPositionsOfObjects;
    public SpriteText dialogText;
    public UIButton okButton;
    public UIButton cancelButton;
    Action okAction;
    Action cancelAction;
    /// <summary>
    /// Backdrop created in init and destroyed on close; it is set to null once removed so the close
    /// delegate never destroys it twice.
    /// </summary>
    GameObject darkTexture;
    public Vector3 startLocalPositionOfObjects = Vector3.zero;

    public void init(string pDialogText, List<GameObject> lPrefabs, Action pOkAction, Action pCancelAction)
    {
        Utility.SetModalDialog();
        GameObject darkPrefab = PrefabsHolder.getDarkTexturePrefab();
        // The backdrop sits 0.2 units along +z from the dialog's world position.
        Vector3 pos = transform.position + Vector3.forward * 0.2f;
        darkTexture = Utility.CreateObject(darkPrefab);
        darkTexture.transform.position = pos;

        okAction = pOkAction;
        cancelAction = pCancelAction;

        UIPanel p = GetComponent<UIPanel>();
        // Invoke callback after transition complete
        p.AddTempTransitionDelegate(delegate(UIPanelBase ppanel, EZTransition t)
        {
            dialogText.Text = pDialogText;
            if (lPrefabs != null && lPrefabs.Count > 0)
            {
                for (int i = 0; i < lPrefabs.Count; i++)
                {
                    GameObject g = Utility.CreateObject(lPrefabs[i]);
                    g.transform.parent = transform;
                    g.transform.localPosition = localPositionsOfObjects[i];
                    // Each prefab must carry a SpriteBase, because the result of GetComponent is
                    // used without a check.
                    g.GetComponent<SpriteBase>().setMaxSize(60);
                }
            }

            // register event delegates for OnClick
            okButton.SetValueChangedDelegate(onOk);
            cancelButton.SetValueChangedDelegate(onCancel);
        });
        p.StartTransition("Bring In Forward");      
    }

    void closeWithAction(Action action)
    {
        UIPanel p = GetComponent<UIPanel>();
        p.AddTempTransitionDelegate(delegate(UIPanelBase ppanel, EZTransition t) 
        {
            Utility.DisableModalDialog();
            if (darkTexture)
            {
                Destroy(darkTexture);
                darkTexture = null;
            }
            // A null callback is allowed; the dialog then just closes.
            if (action != null)
            {
                action();
            }
            Destroy(gameObject);
        });
        p.StartTransition("Dismiss Forward");
    }
    #region delegates
    void onOk(IUIObject btn)
    {
        closeWithAction(okAction);
    }
    void onCancel(IUIObject btn)
    {
        closeWithAction(cancelAction);
    }
    #endregion

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;

        foreach (var item in localPositionsOfObjects)
        {
            Gizmos.DrawSphere(transform.TransformPoint(item), 3f);
        }
    }

    /// <summary>
    /// Does nothing when Utility.ExistModalDialog is true, so a request made while a modal dialog
    /// is open is dropped, not queued.
    /// </summary>
    public static void show(Vector3 position, string text, List<GameObject> prefabs, Action okAction, Action cancelAction)
    {
        if(!Utility.ExistModalDialog)
        {
            GameObject prefab = PrefabsHolder.getActionDialogPrefab();
            GameObject g = Instantiate(prefab, position, Quaternion.identity) as GameObject;

            ActionDialog ad = g.GetComponent<ActionDialog>();
            ad.init(text, prefabs, okAction, cancelAction);
        }
    }
}
