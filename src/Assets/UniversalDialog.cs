/*
 * Drives a two-button modal dialog: Setup turns the modal state on through Utility, fills
 * whichever title and message texts are assigned, parents an optional extra object under the
 * dialog at a set local offset, and wires both buttons. A press on either button plays the button
 * sound, clears the modal state, runs the stored action if there is one and destroys the dialog.
 */
using System;
using UnityEngine;

[AddComponentMenu("FC/Other/Unversal Dialog")]
public class UniversalDialog : MonoBehaviour
{

    public SpriteText dialogTitleText;
    public SpriteText dialogMessageText;
    [HideInInspector]
    public GameObject dialogObjectInstance;
    public UIButton positiveButton;
    public UIButton negativeButton;
    public Action positiveButtonAction;
    public Action negativeButtonAction;

    public Vector3 localPositionOfDialogObjectInstance = new Vector3(0, 0, -0.2f);

    public void Setup(string dialogTitle, string dialogMessage, GameObject dialogObject, Action positiveButtonAction, Action negativeButtonAction)
    {
        Utility.SetModalDialog();
        if (dialogTitleText)
        {
            dialogTitleText.Text = dialogTitle;
        }
        if (dialogMessageText)
        {
            dialogMessageText.Text = dialogMessage;
        }
        if (dialogObject)
        {
            dialogObjectInstance = dialogObject;
            if (dialogObjectInstance)
            {
                dialogObjectInstance.transform.parent = transform;
                dialogObjectInstance.transform.localPosition = localPositionOfDialogObjectInstance;
            }
        }
        this.positiveButtonAction = positiveButtonAction;
        this.negativeButtonAction = negativeButtonAction;
        // Both buttons must be assigned, as they are used without a null check; the handlers read
        // the action fields when pressed, so assigning those fields after Setup changes what runs.
        positiveButton.SetValueChangedDelegate((btn) =>
        {
            SoundController.Instance.PlayButtonSound1();
            Utility.DisableModalDialog();
            if (this.positiveButtonAction != null)
            {
                this.positiveButtonAction();
            }
            Destroy(gameObject);
        });
        negativeButton.SetValueChangedDelegate((btn) =>
        {
            SoundController.Instance.PlayButtonSound1();
            Utility.DisableModalDialog();
            if (this.negativeButtonAction != null)
            {
                this.negativeButtonAction();
            }
            Destroy(gameObject);
        });
    }

    void OnDrawGizmos()
    {
        Gizmos.color = Color.red;
        // Marks in the editor, as a red sphere of radius 3, where an added dialog object will sit.
        Gizmos.DrawSphere(transform.TransformPoint(localPositionOfDialogObjectInstance), 3);
    }

}
