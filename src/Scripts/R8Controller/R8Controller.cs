using UnityEngine;
using Framework;

/// <summary>
/// Level controller that adds no behaviour beyond the base Start.
/// </summary>
public class R8Controller : LevelController {

    public R8Controller()
    {
    }

	// Use this for initialization
	public override void Start () {
        base.Start();
    }
}
