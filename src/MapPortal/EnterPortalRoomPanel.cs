/*
 * Lets the player spend rubies to enter the portal room. show fills the ruby counter as
 * owned/needed, enables the enter button only when enough rubies are owned, and adds a darkening
 * texture once the bring-in transition ends. close detaches that texture and, when the dismiss
 * transition ends, destroys it together with the panel. onEnter takes the rubies, saves, sets
 * GS.currentEnterWindowInfo for the room, closes the panel and loads the scene after a wait.
 */
using System.Collections;
using UnityEngine;

[AddComponentMenu("ZENLANIX/Portal/Enter Portal Room Panel")]
public class EnterPortalRoomPanel : MonoBehaviour
{
    public UIButton enterButton;

    public UIButton closeButton;

    public SpriteText rubyCountText;

    /// <summary>
    /// Created only when the show transition ends, so it is still null if close runs first; close
    /// checks it each time it is used.
    /// </summary>
    private GameObject darkTexture;

    public void show()
    {
        Utility.SetActiveDialogWithoutDark();
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            this.createDarkTexture();
        });
        base.GetComponent<UIPanel>().StartTransition("Bring In Forward");
        PortalRoomController portalRoom = Singleton<PortalRoomController>.GetSingleton();
        int rubyCount = PlayerStuffAPI.getItemCount(portalRoom.getRubyStuffId());
        this.rubyCountText.Text = rubyCount.ToString() + "/" + portalRoom.getEnterRubyCount().ToString();
        // With 2 rubies owned and 3 needed, the counter reads "2/3" and the button stays disabled.
        this.enterButton.controlIsEnabled = rubyCount >= portalRoom.getEnterRubyCount();
        this.enterButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onEnter));
        this.closeButton.SetValueChangedDelegate(new EZValueChangedDelegate(this.onClose));
    }

    private void createDarkTexture()
    {
        GameObject darkTexturePrefab = PrefabsHolder.getDarkTexturePrefab();
        GameObject dark = (GameObject)UnityEngine.Object.Instantiate(darkTexturePrefab);
        dark.transform.parent = base.transform;
        dark.transform.localPosition = new Vector3(0f, 0f, 0.1f);
        this.darkTexture = dark;
    }

    public void close()
    {
        if (this.darkTexture)
        {
            this.darkTexture.transform.parent = null;
        }
        Utility.DisableActiveDialogWithoutDark();
        base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate
        {
            if (this.darkTexture)
            {
                UnityEngine.Object.Destroy(this.darkTexture);
            }
            UnityEngine.Object.Destroy(base.gameObject);
        });
        base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
    }

    private void onEnter(IUIObject btn)
    {
        // Disabled first so that a second press cannot spend the rubies again before the scene
        // loads.
        this.enterButton.controlIsEnabled = false;
        PortalRoomController portalRoom = Singleton<PortalRoomController>.GetSingleton();
        string roomId = portalRoom.roomId;
        // Rubies are removed by adding a negative count, and LocalSaver.save persists the lower
        // balance before the scene changes.
        PlayerStuffAPI.addItem(portalRoom.getRubyStuffId(), -portalRoom.getEnterRubyCount());
        LocalSaver.save();

        RoomXmlDescription description = GS.resourceParser.GetRoomXmlDescription(roomId);
        RoomInfo roomInfo = PlayerRoomsAPI.getRoom(roomId);
        // Room exp is passed as a fraction of 100: 250 exp gives 2.5.
        GS.currentEnterWindowInfo = new EnterWindowInfo(roomId, roomInfo.getRoomLevel(), LockRoom.LockState.Unlocked,
            roomInfo.getRoomExp() / 100.0f, 0, GamePlay.getRewardRoomExp(roomId), description.ResultMoney,
            description.getDescriptionLoc(), description.getNameLoc(), RoomModeState.DayText,
            GamePlay.getDropObjectsForRoom(roomId, RoomModeState.DayText), description);

        if (MonsterGenerator.Instance)
        {
            MonsterGenerator.Instance.ReleaseMonsters();
        }
        this.close();
        // The coroutine runs on GUIController rather than on this panel, because close destroys
        // this object and that would stop a coroutine it owned.
        Singleton<GUIController>.GetSingleton().StartCoroutine(this.loadLevelCor(FCBinding.GetDeviceType() == FCDevice.IPad ? "PortalRoomHD" : "PortalRoom"));
    }

    private IEnumerator loadLevelCor(string level)
    {
        Utility.CreateWaitTexture();
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(level);
    }

    private void onClose(IUIObject btn)
    {
        this.close();
    }
}
