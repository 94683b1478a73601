/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R3Controller")]
public class R3Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
