/*
 * When this progress bar is tapped outside the tutorial and in common game mode, shows a hint with
 * the player's percentage progress through the current level.
 */
using UnityEngine;

public class LevelProgressBarHint : MonoBehaviour
{
    void OnEnable()
    {
        GetComponent<TapReceiver>().tapAction = new TapAction(Tap);
    }

    private void Tap(Vector2 pos)
    {
        if (!TutorialController.TutorialEnabled() && Utility.MCObjName(pos) == name && Utility.gm == GameMode.Common)
        {
            float positionX = transform.position.x + 141f - GetComponent<UIProgressBar>().width * 0.5f;
            float positionY = transform.position.y - 89f - 10f;

            int positionZ = -50;
            if (GS.UserInfo != null)
            {
                float currentLevelRequiredExp = GS.resourceParser.GetExpForLevel(GS.Player.GetLevel());
                float nextLevelRequiredExp = GS.resourceParser.GetExpForLevel(GS.Player.GetLevel() + 1);
                float currentExp = GS.UserInfo.GetExp();

                // Progress is measured between the current and next level thresholds and
                // truncated: with thresholds of 100 and 300 and 250 exp, (250 - 100) / 200 * 100 =
                // 75%.
                int progress = (int)((currentExp - currentLevelRequiredExp) / (nextLevelRequiredExp - currentLevelRequiredExp) * 100f);
                string message = progress.ToString() + "%";
                HintWindow.Show("Level", message, new Vector3(positionX, positionY, positionZ));
            }
        }
    }
}
