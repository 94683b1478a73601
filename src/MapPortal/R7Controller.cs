/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R7Controller")]
public class R7Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
