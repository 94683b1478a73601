/*
 * Level controller that only runs LevelController.Start; TimerCompleted just prints a log line.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R1Controller")]
public class R1Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }

    public void TimerCompleted()
    {
        print("timer completed on level controller called");
    }
}
