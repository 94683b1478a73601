/*
 * Shows the reward slot of a collection: an icon from the collection prefab, how many times the
 * user holds that collection, its localized name, and an info button. It follows the same
 * Reset-then-Initialize cycle as the item slots, destroying the old icon and rebinding the button
 * each time. The info window prefab is loaded from Resources on first use and kept for later
 * clicks.
 */
using UnityEngine;

public class CollectionSlotObject : MonoBehaviour {
    public UIButton infoButton;
    public GameObject icon;
    public SpriteText countText;
    public SpriteText nameText;
    
    private GameObject view;
    private Collection collection;
    private GameObject collectionInfoWindowPrefab;

    public GameObject getViewObject()
    {
        return view;
    }

    public void Reset()
    {
        collection = null;
        if(view)
        {
            Destroy(view);
            view = null;
        }
        infoButton.SetValueChangedDelegate(null);

        countText.Text = string.Empty;
        nameText.Text = string.Empty;
    }

    public void Initialize(Collection collection)
    {
        Reset();
        this.collection = collection;
        view = GetView();
        infoButton.SetValueChangedDelegate(delegate(IUIObject ib) {
            ShowInfo();
        });
        // The count comes from the user's stored entry for this collection. A collection the user
        // lacks shows a blank label.
        if(GS.UserInfo.ContainsCollection(this.collection.Id))
        {
            countText.Text = GS.UserInfo.GetCollection(this.collection.Id).Count.ToString();
        }
        else 
        {
            countText.Text = string.Empty;
        }
        nameText.Text = this.collection.getNameLoc();
    }

    private GameObject GetView()
    {
        if(collection != null && GS.UserInfo != null) {
            var view = Instantiate(collection.GetPrefab()) as GameObject;
            view.transform.parent = icon.transform;
            view.transform.position = icon.transform.position - Vector3.forward * 0.2f;
            // Collections the user holds are tinted opaque gray. All others stay white with alpha
            // 0.5.
            if(GS.UserInfo.ContainsCollection(collection.Id))
            {
                view.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
            }
            else
            {
                view.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f, 0.5f));
            }
            return view;
        }
        return null;
    }

    private void ShowInfo()
    {
        if(!Utility.ExistModalDialog) {
            // The prefab is loaded once and cached. If loading fails, nothing is shown and the
            // next click tries again.
            if(!collectionInfoWindowPrefab)
                collectionInfoWindowPrefab = Resources.Load("CollectionInfoWindow") as GameObject;
            if(collectionInfoWindowPrefab) {
                // The window is spawned at a fixed far position, and the "Bring In Forward"
                // transition then presents it.
                GameObject cInfoWInst = Instantiate(collectionInfoWindowPrefab, new Vector3(5000,5000,10), Quaternion.identity) as GameObject;
                cInfoWInst.GetComponent<CollectionInfoWindow>().Setup(collection);
                var uip = cInfoWInst.GetComponent<UIPanel>();
                uip.StartTransition("Bring In Forward");
            }
        }
    }

    public Collection GetCollection() {
        return collection;
    }
}
