/*
 * Shows a one-button modal notice. show sets the modal state, adds a dark backdrop 0.2 units along
 * +z and plays "Bring In Forward"; once that ends, the close button is wired. Closing plays
 * "Dismiss Forward", then removes the backdrop, clears the modal state and destroys the dialog.
 */
using UnityEngine;

[AddComponentMenu("FC/Dialogs/Open Portal Congratulations Dialog")]
public class OpenPortalCongratulationsDialog : MonoBehaviour
{
    public UIButton closeButton;
    GameObject dark;

    public void show()
    {
        Utility.SetModalDialog();
        dark = Utility.CreateObject(PrefabsHolder.getDarkTexturePrefab());
        dark.transform.position = transform.position + Vector3.forward * 0.2f;

        UIPanel p = GetComponent<UIPanel>();
        // Invoke callback after transition complete
        p.AddTempTransitionDelegate(delegate(UIPanelBase ppanel, EZTransition t)
        {
            // The close handler is attached only once the bring-in transition has completed.
            closeButton.SetValueChangedDelegate(onClose);
        });
        p.StartTransition("Bring In Forward");        
    }

    void onClose(IUIObject btn)
    {
        close();
    }

    void close()
    {
        UIPanel p = GetComponent<UIPanel>();
        p.AddTempTransitionDelegate(delegate(UIPanelBase ppanel, EZTransition t)
        {
            if (dark)
            {
                Destroy(dark);
                dark = null;
            }
            Utility.DisableModalDialog();
            Destroy(gameObject);
        });
        p.StartTransition("Dismiss Forward");
    }
}
