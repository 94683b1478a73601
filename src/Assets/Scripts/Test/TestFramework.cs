/*
 * A button builds an ExpReward, casts it to Reward and prints its runtime type name, which is
 * still ExpReward.
 */
using UnityEngine;
using Framework;

[AddComponentMenu("FC/Test/Test Framework")]
public class TestFramework : MonoBehaviour {
	public TestFramework() {}
	
	void OnGUI() {
		if (GUI.Button(new Rect(10, 10, 150, 50), "Print class name")) {
			ExpReward e = new ExpReward(150);
			Reward r = e as Reward;
			print(r.GetType().Name);
		}
		
	}
	
}
