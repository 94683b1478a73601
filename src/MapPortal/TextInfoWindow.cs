/*
 * Single-button message window. Either init sets the text, binds the button to dismiss and starts
 * the bring-in transition; dismiss destroys the object when the dismiss transition ends.
 */
using System;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/TextInfoWindow")]
public class TextInfoWindow : MonoBehaviour
{
    public SpriteText sText;

    public UIButton closeButton;

    public void initWithText(string text)
    {
        this.sText.Text = text;
        this.closeButton.SetValueChangedDelegate(delegate(IUIObject btn)
        {
            this.dismiss();
        });
        this.forward();
    }

    /// <summary>
    /// The optional action runs before dismiss starts, and a null action just dismisses.
    /// setButtonText can follow to relabel the button.
    /// </summary>
    public void initWithText(string text, Action action)
    {
        this.sText.Text = text;
        this.closeButton.SetValueChangedDelegate(delegate(IUIObject btn)
        {
            if (action != null)
            {
                action();
            }
            this.dismiss();
        });
        this.forward();
    }

    public void setButtonText(string text)
    {
        this.closeButton.Text = text;
    }

    private void forward()
    {
        base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
    }

    private void dismiss()
    {
        // Destroying in the transition delegate lets the dismiss transition play out first.
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            UnityEngine.Object.Destroy(base.gameObject);
        });
        base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
}
