/*
 * Parses all resources into its own parser at start and draws two on-screen buttons, each of which
 * opens a hint window for a fixed prefab id at a fraction of the screen size.
 */
using UnityEngine;

public class HintTest : MonoBehaviour
{
    private ResourceParser resourceParser;

	void Start ()
    {
        resourceParser = new ResourceParser();
        resourceParser.ParseAll();
	}

    void OnGUI()
    {
        if (GUI.Button(new Rect(10f, 10f, 120f, 50f), "Show hint window"))
        {
            InventoryObjectInfo info = resourceParser.GetObjectInfoForPrefabId("B00001");

            HintWindow.Show(info, new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, 0f));
        }

        if (GUI.Button(new Rect(10f, 70f, 120f, 50f), "Show hint window 2"))
        {
            InventoryObjectInfo info = resourceParser.GetObjectInfoForPrefabId("B00002");

            HintWindow.Show(info, new Vector3(Screen.width * 0.3f, Screen.height * 0.3f, 0f));
        }
    }
}
