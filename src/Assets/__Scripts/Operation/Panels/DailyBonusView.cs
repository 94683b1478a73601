/*
 * Shows one of two sprites for a bonus slot: each call enables one sprite, with its children, and
 * disables the other.
 */
using UnityEngine;

public class DailyBonusView : MonoBehaviour {
  public SpriteBase activeView;
  public SpriteBase notActiveView;

  public void SetActiveView() {
    activeView.gameObject.SetActiveRecursively(true);
    notActiveView.gameObject.SetActiveRecursively(false);
  }

  public void SetNotActiveView() {
    activeView.gameObject.SetActiveRecursively(false);
    notActiveView.gameObject.SetActiveRecursively(true);
  }
}
