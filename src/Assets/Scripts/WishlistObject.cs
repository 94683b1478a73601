/*
 * One wishlist slot that shows the wished item's icon and a delete button.
 */
using UnityEngine;

public class WishlistObject : MonoBehaviour {
    public UIButton delButton;

    GameObject view;
    InventoryObjectInfo objectInfo;

    public void Reset()
    {
        if(view)
        {
            Destroy(view);
            view = null;
        }
        objectInfo = null;
        delButton.SetValueChangedDelegate(null);
    }

    /// <summary>
    /// Initialize does not reset first; WishlistArea.LoadPage resets every slot before filling any.
    /// </summary>
    public void Initialize(string id)
    {
        if(GS.UserInfo != null) {
            objectInfo = GS.resourceParser.GetObjectInfoForPrefabId(id);
            view = GetView();
            delButton.SetValueChangedDelegate(delegate(IUIObject db) {
                // Removing a wish reloads the whole area, which resets and refills this slot too.
                GS.UserInfo.RemoveWish(objectInfo.PrefabId);
                CollectionsUtils.InstanceOf<WishlistArea>().LoadPage();
        });
        }
    }

    private GameObject GetView()
    {
        var prefab = objectInfo.GetGamePrefab();
        var view = Instantiate(prefab) as GameObject;
        view.transform.parent = transform;
        // Places the icon 0.2 units toward negative z in local space.
        view.transform.localPosition = - Vector3.forward * 0.2f;

        return view;
    }
}
