/*
 * A modal panel that shows daily-bonus progress across five slots and plays a reward effect when
 * accepted. Show raises the active and modal dialog flags, creates the panel prefab, calls Setup
 * and slides the panel in. Accept plays the effect and starts the dismiss transition. Only after
 * that transition does it clear the flags, run the caller's callback and destroy the panel.
 */
using UnityEngine;

public class DailyBonusPanel : MonoBehaviour {
  public DailyBonusView   silver1;
  public DailyBonusView   silver2;
  public DailyBonusView   silver3;
  public DailyBonusView   silver4;
  public DailyBonusView   gold;
  
  public UIButton         acceptButton;
  
  private int         currentDay;
  private System.Action whenAccepted;

  private bool        clicked;

  public void Setup(int day, System.Action actionWhenAccepted) {
    currentDay    =   day;
    whenAccepted  =   actionWhenAccepted;

    // Day n lights the first n slots, so day 3 shows silver1 to silver3 active and the rest
    // inactive. Day 5 also lights gold. Any day outside 1–5 leaves every view as the prefab set
    // it.
    switch (day) {
      case 1:
        silver1.SetActiveView();
        silver2.SetNotActiveView();
        silver3.SetNotActiveView();
        silver4.SetNotActiveView();
        gold.SetNotActiveView();
        break;
      case 2:
        silver1.SetActiveView();
        silver2.SetActiveView();
        silver3.SetNotActiveView();
        silver4.SetNotActiveView();
        gold.SetNotActiveView();
        break;
      case 3:
        silver1.SetActiveView();
        silver2.SetActiveView();
        silver3.SetActiveView();
        silver4.SetNotActiveView();
        gold.SetNotActiveView();
        break;
      case 4:
        silver1.SetActiveView();
        silver2.SetActiveView();
        silver3.SetActiveView();
        silver4.SetActiveView();
        gold.SetNotActiveView();
        break;
      case 5:
        silver1.SetActiveView();
        silver2.SetActiveView();
        silver3.SetActiveView();
        silver4.SetActiveView();
        gold.SetActiveView();
        break;
    }

    acceptButton.SetValueChangedDelegate(Accept);
  }

  private void Accept(IUIObject obj) {
    // The clicked flag makes repeated presses during the dismiss transition do nothing, so the
    // effect and the callback run at most once.
    if (!clicked) {
      clicked = true;

      // Days 1–4 emit the same money effect with 500, and day 5 emits gold with 1. For any other
      // day no effect plays, but the panel still dismisses.
      switch (currentDay) {
        case 1:
          Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0.0f, 0.0f, -1.0f), 500, 5.0f);
          break;
          
        case 2:
          Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0.0f, 0.0f, -1.0f), 500, 5.0f);
          break;

        case 3:
          Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0.0f, 0.0f, -1.0f), 500, 5.0f);
          break;
          
        case 4:
          Singleton<EffectsController>.GetSingleton().EmitMoney(new Vector3(0.0f, 0.0f, -1.0f), 500, 5.0f);
          break;

        case 5:
          Singleton<EffectsController>.GetSingleton().EmitGold(new Vector3(0.0f, 0.0f, -1.0f), 1, 5.0f);
          break;
      }

      // The cleanup delegate is registered before StartTransition, so it is attached to the
      // dismiss transition started just below.
      GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t) {
        // The dialog flags are cleared before the callback runs, so code in whenAccepted already
        // sees no active or modal dialog.
        Utility.DisableActiveDialog();
        Utility.DisableModalDialog();

        if (whenAccepted != null) {
          whenAccepted();
        }

        Destroy(gameObject);
      });
      GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }
  }

  public static void Show(int day, System.Action actionWhenHided) {
    // The flags are raised before the panel exists, so input handlers that check
    // ExistActiveDialog, such as the tool clicks, are blocked while it shows.
    Utility.SetActiveDialog();
    Utility.SetModalDialog();

    GameObject panel = Utility.CreateObject("DailyBonusPanel");
    panel.GetComponent<DailyBonusPanel>().Setup(day, actionWhenHided);
    panel.GetComponent <UIPanel>().StartTransition("Bring In Forward");
  }
}
