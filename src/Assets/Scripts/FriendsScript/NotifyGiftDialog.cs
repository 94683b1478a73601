/*
 * Tells the player that a friend's gift has arrived, showing the item's localized name and its
 * preview from the Items resources, and spawns the gift into the scene when OK is pressed. Setup
 * marks the dialog as modal and active, and OkButton clears both and destroys the dialog.
 */
using UnityEngine;

public class NotifyGiftDialog :  MonoBehaviour
{
	public Vector3 localViewPosition = new Vector3(0f, 0f, -0.2f);
    public UIButton okButton;
    public SpriteText messageText;
    UserInfo.GiftInfo giftInfo;

    public void Setup(UserInfo.GiftInfo giftInfo)
    {
		this.giftInfo = giftInfo;
        Utility.SetModalDialog();
        Utility.SetActiveDialog();
        messageText.Text = Localizator.getText("static_you_receive_text") + " " 
            + GS.resourceParser.GetObjectInfoForPrefabId(giftInfo.prefabId).getNameLoc()
            + " " + Localizator.getText("from_friend_text");
        createView(giftInfo);
        
        okButton.SetValueChangedDelegate(OkButton);
    }

    private void OkButton(IUIObject btn)
    {
        // Spawns one tappable collection object per unit of the gift at this dialog's position. A
        // count of zero spawns nothing but still closes the dialog.
        for (int i = 0; i < giftInfo.count; i++)
        {
            var objInfo = GS.resourceParser.GetObjectInfoForPrefabId(giftInfo.prefabId);
            var prefab = objInfo.GetGamePrefab();
            GameObject collectionItem = Instantiate(prefab, transform.position, Quaternion.identity) as GameObject;
            CollectionObject objectComponent = collectionItem.AddComponent<CollectionObject>();
            var collider = collectionItem.AddComponent<BoxCollider>();
            SpriteBase spr = collectionItem.GetComponent<SpriteBase>();
            // The collider is twice the sprite's width and height and flat in depth, so a 40 by 30
            // sprite gets an 80 by 60 box.
            collider.size = new Vector3(spr.width * 2f, spr.height * 2f, 0f);
            collectionItem.AddComponent<TapReceiver>();
            collectionItem.renderer.material.SetColor("_Color", new Color(0.5f, 0.5f, 0.5f, 1f));
            objectComponent.StartObject(objInfo);
        }

        Utility.DisableModalDialog();
        Utility.DisableActiveDialog();
        Destroy(gameObject);
    }

    private void createView(UserInfo.GiftInfo info)
    {
        var path = "Items/" + info.prefabId;
        GameObject prefab = (GameObject)Resources.Load(path, typeof(GameObject)); 
		// If the preview prefab is missing, the dialog simply shows no picture.
		if (prefab) 
		{
	        GameObject desc = (GameObject)Instantiate(prefab);
	        desc.transform.parent = transform;
			desc.transform.localPosition = localViewPosition;
	        desc.transform.localScale = Vector3.one;
		}
    }

	void OnDrawGizmos()
	{
		Gizmos.color = Color.red;
		Gizmos.DrawSphere(transform.TransformPoint(localViewPosition), 3.0f);
	}
}
