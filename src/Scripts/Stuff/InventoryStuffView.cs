/*
 * One inventory slot that shows an item's name, count and icon; tapping it opens a hint describing
 * the item. resetView and initWithItem work as a pair, since the panel resets every view before
 * filling some of them.
 */
using UnityEngine;

//Attach to item in InventoryStuffPanel
[RequireComponent(typeof(TapReceiver))]
[AddComponentMenu("ZENLANIX/GEN/Inventory Stuff View")]
public class InventoryStuffView : MonoBehaviour {

	//Can help to correctly placing the object item
	public Vector3 localViewPosition;
	public SpriteText nameText;
	public SpriteText countText;

	private GameObject view;
	private Framework.PlayerStuffItem item;

	public void resetView() {
		nameText.Text = string.Empty;
		countText.Text = string.Empty;
		if(view) {
			Destroy(view);
			view = null;
		}
		this.SetTapAction(null);
		item = null;
	}

	public void initWithItem(Framework.PlayerStuffItem item) {
		this.item = item;
		nameText.Text = item.getData().getName();
		countText.Text = item.getCount().ToString();
        
        createView();
        this.SetTapAction(onTouch);
	}

    private void createView()
    {
        // The icon sits at localViewPosition under this object at unit scale, with its sprite
        // limited to a maximum size of 64.
        view = Utility.CreateObject(item.getData().getIconPrefab());
        view.transform.parent = transform;
		view.transform.localPosition = localViewPosition;
		view.transform.localScale = Vector3.one;
		view.GetComponent<SpriteBase>().setMaxSize(64);
    }

    private void onTouch(Vector2 pos) {
        // Responds only when the object name found at the tap position is this object's name, an
        // item is set, and no modal dialog is open.
        if(Utility.MCObjName(pos) == name && item != null && !Utility.ExistModalDialog) {
            float newX = transform.position.x;
            // The hint sits above the slot. For example, y 100 and sprite height 40 give 100 + 20
            // + 89 = 209, at z -50.
            float newY = transform.position.y + GetComponent<SpriteBase>().height*0.5f + 89;
            float newZ = -50;
            var newPos = new Vector3(newX, newY, newZ);
            HintWindow.Show(item.getData().getName(), item.getData().getDescription(), newPos);
        }
    }

	void OnDrawGizmos() {
		Gizmos.color = Color.red;
		// The red sphere marks, in world space, where the icon will be placed.
		Gizmos.DrawSphere(transform.TransformPoint(localViewPosition), 3);
	}
}
