/*
 * Creates a dark overlay from PrefabsHolder's prefab at a given position and later destroys it;
 * the field keeps only the most recent instance, and destroyTexture does nothing when it is
 * already destroyed or null.
 */
using UnityEngine;

public class DarkTextureManager
{
    private GameObject darkTexture;
    public DarkTextureManager() {
        
    }
    
    public void createTexture(Vector3 position) {
        darkTexture = (GameObject)GameObject.Instantiate(
            PrefabsHolder.getDarkTexturePrefab(), 
            position, 
            Quaternion.identity);
    }
    
    public void destroyTexture() {
        if (darkTexture) {
            GameObject.Destroy(darkTexture);
            darkTexture = null;
        }
    }
    
}
