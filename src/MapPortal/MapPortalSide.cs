using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(TapReceiver)), AddComponentMenu("ZENLANIX/Portal/Map portal side")]
public class MapPortalSide : MonoBehaviour
{
    public MapPortal.PortalState portalState;

    private void OnEnable()
    {
        Extensions.SetTapAction(Extensions.SafeTapReceiver(this), new TapAction(this.onTouch));
    }

    private void onTouch(Vector2 position)
    {
        if (!TutorialController.TutorialEnabled())
        {
            if (this.portalState == MapPortal.PortalState.brokened)
            {
                if (Utility.MCObjName(position) == base.name && !Utility.ExistActiveDialog)
                {
                    GameObject original = PrefabsHolder.getPortalPanelPrefab();
                    GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(original, new Vector3(0f, 0f, -25f), Quaternion.identity);
                    gameObject.GetComponent<PortalPanel>().show();
                }
            }
            else if (this.portalState == MapPortal.PortalState.opened && Utility.MCObjName(position) == base.name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog)
            {
                if (!PlayerRoomsAPI.containRoom(Singleton<PortalRoomController>.GetSingleton().roomId))
                {
                    PlayerRoomsAPI.addRoom(Singleton<PortalRoomController>.GetSingleton().roomId);
                }
                GameObject original2 = PrefabsHolder.getEnterPortalRoomPanel();
                GameObject gameObject2 = (GameObject)UnityEngine.Object.Instantiate(original2, new Vector3(0f, 0f, -25f), Quaternion.identity);
                gameObject2.GetComponent<EnterPortalRoomPanel>().show();
            }
        }
    }
}
