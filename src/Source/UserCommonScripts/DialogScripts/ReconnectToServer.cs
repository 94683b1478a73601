/*
 * Each time the dialog is enabled, its button is wired to call GS.GetSingleton().Restart() and
 * then close the dialog.
 */
using UnityEngine;

public class ReconnectToServer : MonoBehaviour {

    public UIButton reconnectButton;

    void OnEnable()
    {
        reconnectButton.SetValueChangedDelegate((btn) =>
        {
            GS.GetSingleton().Restart();
            Destroy(gameObject);
        });
    }
}
