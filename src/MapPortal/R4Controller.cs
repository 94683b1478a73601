/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R4Controller")]
public class R4Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
