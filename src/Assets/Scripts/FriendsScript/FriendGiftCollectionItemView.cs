/*
 * Shows one inventory item as a gift preview: its localized name and a dimmed instance of its game
 * prefab placed under this object.
 */
using UnityEngine;

[AddComponentMenu("MM/Friends/Friend Gift Collection Item View")]
public class FriendGiftCollectionItemView : MonoBehaviour
{
    public SpriteText collectionItemName;
    [HideInInspector]
    public GameObject collectionItemImage;
    public Vector3 localPositionOfImage = new Vector3(0f, 0f, -0.2f);

    public void Reset()
    {
        if (collectionItemName)
        {
            collectionItemName.Text = string.Empty;
        }

        if (collectionItemImage)
        {
            Destroy(collectionItemImage);
        }
    }

    public void Setup(InventoryObjectInfo inventoryObjectInfo)
    {
        // Reset destroys any earlier image first, so calling Setup again swaps the item instead of
        // stacking copies.
        Reset();

        collectionItemName.Text = inventoryObjectInfo.getNameLoc();

        GameObject prefab = inventoryObjectInfo.GetGamePrefab();
        collectionItemImage = Instantiate(prefab) as GameObject;
        collectionItemImage.transform.parent = transform;
        // Setting the tint to half grey dims the copied item.
        collectionItemImage.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));

        collectionItemImage.transform.localPosition = localPositionOfImage;
    }
}
