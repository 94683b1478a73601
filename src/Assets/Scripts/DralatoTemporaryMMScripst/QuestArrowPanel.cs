/*
 * Brings a panel in, pulses a child between 0.5 and 0.8 scale for five seconds, then dismisses the
 * panel and destroys it. The two entry points differ only in the label text, which is either empty
 * or the given string. Each stage is chained through temporary transition delegates. The pulse
 * starts when the bring-in transition completes, and destruction waits for the dismiss transition
 * to finish.
 */
using UnityEngine;

public class QuestArrowPanel : MonoBehaviour
{
    public void StartPanel()
    {
        UIPanel panel = GetComponent<UIPanel>();

        SpriteText text = panel.GetComponentInChildren<SpriteText>();
        text.Text = string.Empty;

        // This delegate is registered before the bring-in transition starts, so it is in place for
        // that transition. Because it is temporary, it is not reused for the later dismiss.
        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            print("temp transition deleagte");

            PulseScaleObject pulse = GetComponentInChildren<PulseScaleObject>();

            pulse.StartPulse(new Vector3(0.5f, 0.5f, 1f),
                                new Vector3(0.8f, 0.8f, 1f),
                                5f,
                                delegate()
                                {
                                    // It is hooked before the dismiss starts so that the object is
                                    // destroyed once that transition finishes.
                                    panel.AddTempTransitionDelegate(delegate(UIPanelBase p2, EZTransition t2)
                                    {
                                        Destroy(gameObject);
                                    });

                                    panel.StartTransition("Dismiss Forward");
                                });
        });

        panel.StartTransition("Bring In Forward");
    }

    public void StartPanelWithText(string text)
    {
        UIPanel panel = GetComponent<UIPanel>();

        SpriteText sptext = panel.GetComponentInChildren<SpriteText>();
        sptext.Text = text;

        panel.AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
        {
            print("temp transition deleagte");

            PulseScaleObject pulse = GetComponentInChildren<PulseScaleObject>();

            pulse.StartPulse(new Vector3(0.5f, 0.5f, 1f),
                                new Vector3(0.8f, 0.8f, 1f),
                                5f,
                                delegate()
                                {
                                    panel.AddTempTransitionDelegate(delegate(UIPanelBase p2, EZTransition t2)
                                    {
                                        Destroy(gameObject);
                                    });

                                    panel.StartTransition("Dismiss Forward");
                                });
        });

        panel.StartTransition("Bring In Forward");
    }
}
