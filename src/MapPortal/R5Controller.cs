/*
 * Level controller whose Start only calls the base LevelController.Start.
 */
using UnityEngine;

[AddComponentMenu("ZENLANIX/Other/R5Controller")]
public class R5Controller : LevelController
{
    public override void Start()
    {
        base.Start();
    }
}
