/*
 * Test button that adds 20 experience to the player on each tap.
 */
using UnityEngine;
using Framework;

public class TestExpAddedBtn : TapReceiver {
	
	[SerializeField]
	private UIButton btn;

	public void Start() {
		btn.AddValueChangedDelegate(OnTap);
	}
	
	public void OnTap(IUIObject obj) {
		Game.getPlayer().AddExp(20, false);
	}
	
}
