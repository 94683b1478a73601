/*
 * Debug panel with three buttons. One prints the resource parser's generic quests, one spawns a
 * drop object for every stuff entry, and one resets player quests. The other helpers add sample
 * items and save, open a portal panel, spawn many panels over time, or block a thread with sleeps.
 */
using UnityEngine;
using System.Collections;
using Framework;
using System.Collections.Generic;

[AddComponentMenu("FC/Test/Test Generic Quests")]
public class TestGenericQuests : MonoBehaviour {

	
	public TestGenericQuests() {}

	private Rect rect1 = new Rect(10,10, 150, 50);
	private Rect rect2 = new Rect(10,70, 150, 50);
	private Rect rect3 = new Rect(10,130, 150, 50);
	
	void OnGUI() {
		if (GUI.Button(rect1, "Print RP generic quests")) {
			printResourceParserGenericQuests();
		}
		
		if (GUI.Button(rect2, "Drop stuff objects test")) {
			dropStuffObjects();	
		}
		
		if (GUI.Button(rect3, "delete open portal quest ")) {
			PlayerQuestAPI.resetQuests();
		}
		
	}
	
	void printResourceParserGenericQuests () {
		List<Quest> genericQuests = GS.resourceParser.getGenericQuests();
		foreach (Quest q in genericQuests)
			print(q);
	}
	
	void dropStuffObjects() {
		List<StuffData> stuffDataList = GS.resourceParser.getStuffDataList();
		foreach (StuffData data in stuffDataList) {
			GameObject obj = data.getIconPrefab();
			GameObject newObj = Instantiate(obj, new Vector3(0, 0, -10), Quaternion.identity) as GameObject;
			// Each spawned icon gets a StuffDropObject started with its item's id.
			newObj.AddComponent<StuffDropObject>().startObject(data.getId());
		}
	}	

	void addStuffItems() {
		PlayerStuffAPI.addItem("S00002710", 5);
		PlayerStuffAPI.addItem("S00002711", 5);
		PlayerStuffAPI.addItem("S00002713", 5);
		PlayerStuffAPI.addItem("S00002710", 5);
		// Saves locally after the four additions, so they persist.
		LocalSaver.save();
	}
	
	void openPortalPanel() {
		GameObject prefab = Resources.Load("PortalPanel", typeof(GameObject)) as GameObject;
		GameObject obj = Instantiate(prefab, new Vector3(0,0,-25), Quaternion.identity) as  GameObject;
		obj.GetComponent<PortalPanel>().show();
	}

	void startThread() {
		StartCoroutine(cor());
	}

	public void createpp() {
		new GameObject("hello");
	}

	/// <summary>
	/// Spawns 100 portal panels, one every 0.3 seconds, so about 30 seconds in all. X and y fall in
	/// 0 to 200 and z in -5 to 15.
	/// </summary>
	IEnumerator cor() {
		int i = 0;
		while(i < 100) {
			GameObject prefab = Resources.Load("PortalPanel", typeof(GameObject)) as GameObject;
			Instantiate(prefab, new Vector3(Random.value*200, Random.value*200, Random.value*20 - 5), Quaternion.identity);
			
			yield return new WaitForSeconds(0.3f);
			i++;
		}
	}
	
	/// <summary>
	/// Blocks the calling thread for about ten seconds, logging once per second.
	/// </summary>
	void f() {
		for (int i = 0; i < 10; i++) {
			Debug.Log("thread");
			System.Threading.Thread.Sleep(1000);
		}
	}
}
