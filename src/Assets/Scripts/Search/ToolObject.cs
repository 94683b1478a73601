/*
 * Temporary loot pickup. StartObject or startObject adds the inventory item and saves right away,
 * then the object waits to be tapped or collected. A tap or CollectLoot shrinks it toward the HUD
 * silver view, and if neither happens within waitTime it flies off on its own. Every path ends in
 * UpdateUser, which destroys the object.
 */
using UnityEngine;
using System.Collections;
/**
 * Invokes on tap by for getting silver
 * */
public class ToolObject: LootObject {

    private bool clicked = false;
    private bool effectApplied = false;
	
    
    public float waitTime = 5f;
	public int numberSilver = 500;

    private InventoryObjectInfo currentObjectInfo = null;
    
    public override void CollectLoot()
    {
		// clicked lets only the first of collect, tap or timeout start the fly-out animation; the
		// item is already in the inventory by then.
		if (!clicked && Utility.gm == GameMode.Common) {
			SoundController.Instance.PlayEffect1Sound();
			clicked = true;
			Vector3 destPosition = Singleton<HUDv2>.GetSingleton().GetSilverViewPosition();
          	destPosition = new Vector3(destPosition.x, destPosition.y, transform.position.z);
          	AnimationController.Instance.ScaleAndMoveTo(transform, new Vector3(0.05f, 0.05f, 1f), destPosition, 1.5f, UpdateUser);
		}
    }

	void OnDisable(){
		UpdateUser();	
	}
	public void Tap (Vector2 pos) {
		// Tap reacts only when the touched object's name equals this one's; its animation lasts
		// 0.5 seconds, against 1.5 for CollectLoot.
		if (!clicked && Utility.MCObjName (pos) == name && Utility.gm == GameMode.Common) {
						SoundController.Instance.PlayEffect1Sound ();
						clicked = true;
						Vector3 destPosition = Singleton<HUDv2>.GetSingleton ().GetSilverViewPosition ();
						destPosition = new Vector3 (destPosition.x, destPosition.y, transform.position.z);
						AnimationController.Instance.ScaleAndMoveTo (transform, new Vector3 (0.05f, 0.05f, 1f), destPosition, 0.5f, UpdateUser);
				}
	}
	
	public void StartObject(InventoryObjectInfo objectInfo)
	{
        currentObjectInfo = objectInfo;
        this.SafeTapReceiver().tapAction = Tap;
		GS.UserInfo.AddInventoryItem(currentObjectInfo.PrefabId);
        LocalSaver.save();
		StartCoroutine(WaitAndApply());
	}
	public void startObject(InventoryObjectInfo objectInfo, int count)
	{
        currentObjectInfo = objectInfo;
        this.SafeTapReceiver().tapAction = Tap;
		// Adds count copies; a count of zero adds nothing but still saves and starts the timeout.
		for (int i = 0; i < count; i++) {
			GS.Player.AddInventoryItem (currentObjectInfo.PrefabId);
		}
		LocalSaver.save ();
		StartCoroutine(WaitAndApply());
	}

    IEnumerator WaitAndApply()
    {
        yield return new WaitForSeconds(waitTime);
        if (!clicked)
        {
            Vector3 destPosition = new Vector3(0f, 500f, transform.position.z);
            destPosition = new Vector3(destPosition.x, destPosition.y, transform.position.z);
            clicked = true;
            AnimationController.Instance.ScaleAndMoveTo(transform, new Vector3(0.05f, 0.05f, 1f), destPosition, 0.5f, UpdateUser);
        }
    }

    public void UpdateUser()
    {
        // effectApplied makes Destroy run once, even though UpdateUser is reached both from
        // animation callbacks and from OnDisable.
        if (!effectApplied)
        {
            effectApplied = true;
            Destroy(gameObject);
            
        }
    }
}
