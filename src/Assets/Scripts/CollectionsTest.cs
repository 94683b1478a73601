/*
 * Adds a debug button that parses all resources again and shows the first collections page.
 */
using UnityEngine;

public class CollectionsTest : MonoBehaviour {

    void OnGUI()
    {
        if(GUI.Button(new Rect(10, 10, 120, 40), "Test Collections")) {
            GS.resourceParser = new ResourceParser();
            GS.resourceParser.ParseAll();
            CollectionsUtils.InstanceOf<CollectionsPanel>().LoadPage(0);
        }
    }
}
