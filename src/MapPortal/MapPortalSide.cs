/*
 * Tap handler on one side of the map portal. Its configured portalState decides whether a tap
 * opens the PortalPanel or the panel for entering the portal room.
 */
using System;
using UnityEngine;

[RequireComponent(typeof(BoxCollider), typeof(TapReceiver)), AddComponentMenu("ZENLANIX/Portal/Map portal side")]
public class MapPortalSide : MonoBehaviour
{
    public MapPortal.PortalState portalState;

    private void OnEnable()
    {
        // Registering in OnEnable rebinds the tap action each time the object is re-enabled.
        this.SafeTapReceiver().SetTapAction(this.onTouch);
    }

    private void onTouch(Vector2 position)
    {
        // Taps are ignored while the tutorial is on. They only count when Utility.MCObjName for
        // the tap position equals this object's name and no active dialog exists.
        if (!TutorialController.TutorialEnabled())
        {
            if (this.portalState == MapPortal.PortalState.brokened)
            {
                if (Utility.MCObjName(position) == base.name && !Utility.ExistActiveDialog)
                {
                    GameObject portalPanelPrefab = PrefabsHolder.getPortalPanelPrefab();
                    GameObject portalPanel = (GameObject)UnityEngine.Object.Instantiate(portalPanelPrefab, new Vector3(0f, 0f, -25f), Quaternion.identity);
                    portalPanel.GetComponent<PortalPanel>().show();
                }
            }
            else if (this.portalState == MapPortal.PortalState.opened && Utility.MCObjName(position) == base.name && !Utility.ExistActiveDialog && !Utility.ExistModalDialog)
            {
                // The portal room is added to the player's rooms before the panel shows, and only
                // once because of the containment check.
                if (!PlayerRoomsAPI.containRoom(Singleton<PortalRoomController>.GetSingleton().roomId))
                {
                    PlayerRoomsAPI.addRoom(Singleton<PortalRoomController>.GetSingleton().roomId);
                }
                GameObject enterPanelPrefab = PrefabsHolder.getEnterPortalRoomPanel();
                GameObject enterPanel = (GameObject)UnityEngine.Object.Instantiate(enterPanelPrefab, new Vector3(0f, 0f, -25f), Quaternion.identity);
                enterPanel.GetComponent<EnterPortalRoomPanel>().show();
            }
        }
    }
}
