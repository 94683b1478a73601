/*
 * Pairs a text key with a resource path. getText passes the key to Localizator.getText, and
 * getPrefab loads the GameObject from Resources on first use and caches it.
 */
using UnityEngine;

public class HintObject {
    
    private string text;

    private string prefabPath;

    private GameObject iconPrefab;

    public HintObject(string text_id, string prefab_path) {

        text = text_id;
        prefabPath = prefab_path;
    }

    public string getText() {
        
        return Localizator.getText(text);
    }

    public GameObject getPrefab() {
        
        if (string.IsNullOrEmpty(prefabPath)) {
            
            return null;
        } 

        // Unity's Object truth test means a destroyed cached prefab is loaded again.
        if (!iconPrefab) {
            
            iconPrefab = Resources.Load(prefabPath, typeof(GameObject)) as GameObject;
        }

        return iconPrefab;
    }
}
