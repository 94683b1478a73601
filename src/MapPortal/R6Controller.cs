/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R6Controller")]
public class R6Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
