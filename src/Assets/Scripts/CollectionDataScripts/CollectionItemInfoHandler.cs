/*
 * Shows a hint window with an item's localized name when this object is tapped, taking the item
 * data from the CollectableObject on the parent.
 */
using UnityEngine;

public class CollectionItemInfoHandler : MonoBehaviour
{
    private TapReceiver mTapReceiver;

    void OnEnable()
    {
        mTapReceiver = GetComponent<TapReceiver>();
        mTapReceiver.SetTapHandler(new TapAction(TapHandler));
    }

    void TapHandler(Vector2 pos)
    {
        if (Utility.MCObjName(pos) == name && !Utility.ExistModalDialog && !TutorialController.TutorialEnabled())
        {
            var collectableObjectComponent = transform.parent.GetComponent<CollectableObject>();
            if (collectableObjectComponent)
            {
                InventoryObjectInfo info = collectableObjectComponent.GetObjectInfo();
                if (info != null)
                {
                    float x = transform.position.x;
                    float spriteWidth = GetComponent<SpriteBase>().width;
                    // The window is raised by half the hint window height plus half the sprite
                    // width, so for a 100-wide sprite it moves up (178 + 100) / 2 = 139 units.
                    float y = transform.position.y + (HintWindow.HINT_WINDOW_HEIGHT + spriteWidth) * 0.5f;
                    float z = -50;
                    Vector3 position = new Vector3(x, y, z);
                    HintWindow.Show(info.getNameLoc(), string.Empty, position);
                }
            }
        }
    }
}
