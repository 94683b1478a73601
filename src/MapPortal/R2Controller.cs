/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R2Controller")]
public class R2Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
