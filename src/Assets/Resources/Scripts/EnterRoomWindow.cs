/*
 * Drives the popup shown before entering a room. Setup fills labels from an EnterWindowInfo and
 * picks one of four modes: the research button enters the room, buys it with silver, is disabled
 * beside a gold open button, or is disabled with only a level requirement shown. Setup also fills
 * a scroll list of findable items. ResearchButtonClick enters the room by spending energy, while
 * the buy handlers spend currency, register the room as owned, save and close the window before
 * loading. LoadRoom maps the trimmed room id and time mode to a scene name, and LoadRoomOnDevice
 * picks the plain or HD scene by device.
 */
using System;
using System.Collections;
using UnityEngine;

public class EnterRoomWindow : MonoBehaviour
{
    // Player room level info start
    public SpriteText playerRoomLevel;
    public UIProgressBar playerRoomLevelProgressBar;
    // Player room level info end

    // Information text start
    public SpriteText requirementEnergyValue;
    public SpriteText resultMoneyValue;
    public SpriteText resultExpValue;

    // Information text end

    // Room info start
    public SpriteText roomDescription;
    public SpriteText roomName;
    public SpriteText roomTime;
    // Room info end

    private EnterWindowInfo enterWindowInfo;

    public UIScrollList youCanFindList;
    public UIButton researchButton;
    public UIButton nextButton;
    public UIButton prevButton;
    /// <summary>
    /// Normalized scroll offset shared by the next and previous arrow delegates. It moves in steps
    /// of 0.2 and is clamped to the range 0 to 1.
    /// </summary>
    private float scrollPos = 0;

    /// <summary>
    /// Repeat-purchase guards: each flag is set on the first accepted click and blocks its handler
    /// after that. Only the gold handler's No action resets its flag.
    /// </summary>
    private bool buttonMoney2Clicked = false;
    private bool buttonMoney1Clicked = false;

    /// <summary>
    /// Offset, relative to this window, where the gold open button is placed; OnDrawGizmos marks it
    /// in the editor.
    /// </summary>
    public Vector3 localPositionOfBuyButton = new Vector3(0, 0, -0.4f);

    /// <summary>
    /// During the tutorial, at either of the two room-click stages, clears existing arrows and
    /// points a vertical arrow at this window. At any other stage, or outside the tutorial, nothing
    /// changes.
    /// </summary>
    private void setupTutorialMode()
    {
        if (TutorialController.TutorialEnabled())
        {
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM)
            {
                Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
                Singleton<TutorialController>.GetSingleton().CreateVertArrowAsChildrenOfObject(transform, Singleton<TutorialController>.GetSingleton().GetVertArrowPositionOnEnterWindow());
            }
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM)
            {
                Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
                Singleton<TutorialController>.GetSingleton().CreateVertArrowAsChildrenOfObject(transform, Singleton<TutorialController>.GetSingleton().GetVertArrowPositionOnEnterWindow());
            }
        }
    }

    /// <summary>
    /// Builds the HaveLevelAndBuying description as a localized prefix, the silver price and a
    /// localized suffix, separated by spaces. For example, a price of 500 gives prefix, space, 500,
    /// space, suffix.
    /// </summary>
    private string getNotEnoughSilverText(int price)
    {
        string prefix = Localizator.getText("you_level_enough") + " ";
        string suffix = " " + Localizator.getText("c_silver_text");
        return prefix + price + suffix;
    }

    /// <summary>
    /// Same layout as the silver text, but with a different prefix key and the gold suffix; used by
    /// the DontHaveLevelAndBuying mode.
    /// </summary>
    private string getNotEnoughGoldText(int price)
    {
        string prefix = Localizator.getText("you_level_not_enough") + " ";
        string suffix = " " + Localizator.getText("c_gold_text");
        return prefix + price + suffix;
    }

    // Setups this class instance
    public void Setup(EnterWindowInfo enterInfo, int windowModeInt)
    {
        this.setupTutorialMode();

        enterWindowInfo = enterInfo;

        // The int is cast without a range check. A value matching no case leaves the mode-specific
        // labels and buttons as they were, while the shared fields below are still filled.
        EnterRoomWindowMode mode = (EnterRoomWindowMode)windowModeInt;
        switch (mode)
        {
            // Only this mode shows the level and progress and wires the research button to enter
            // the room.
            case EnterRoomWindowMode.Common:
                roomDescription.Text = enterInfo.RoomDescription;
                playerRoomLevel.Text = enterInfo.getRoomLevelLoc();
                playerRoomLevelProgressBar.Value = enterInfo.PlayerRoomProgress;
                researchButton.SetValueChangedDelegate(ResearchButtonClick);
                break;
            // The player is below the room's MinLevel and no purchase is offered. The level
            // widgets are hidden and research is disabled, so the window only informs.
            case EnterRoomWindowMode.DontHaveLevelAndNotBuying:
                string prefix = Localizator.getText("to_open_this_room_you_need") + " ";
                string suffix = " " + Localizator.getText("static_level_text");
                roomDescription.Text = prefix + enterInfo.XmlDescription.MinLevel + suffix;
                playerRoomLevel.gameObject.SetActiveRecursively(false);
                playerRoomLevelProgressBar.gameObject.SetActiveRecursively(false);
                researchButton.controlIsEnabled = false;
                break;
            // Below MinLevel but purchasable with gold. An OpenButton prefab is spawned as a child
            // at localPositionOfBuyButton and becomes the only action, since research is disabled.
            case EnterRoomWindowMode.DontHaveLevelAndBuying:
                UIButton openButton = Utility.CreateObject("Dialogs/OpenButton").GetComponent<UIButton>();
                openButton.transform.parent = transform;
                openButton.transform.localPosition = localPositionOfBuyButton;
                openButton.transform.localScale = Vector3.one;
                openButton.SetValueChangedDelegate(BuyButtonForMoney2WhenLevelNotEnough);
                roomDescription.Text = getNotEnoughGoldText(enterInfo.XmlDescription.Money2Price);
                playerRoomLevel.gameObject.SetActiveRecursively(false);
                playerRoomLevelProgressBar.gameObject.SetActiveRecursively(false);
                researchButton.controlIsEnabled = false;
                break;
            // The level is met but the room must be bought with silver. The research button is
            // rewired to the silver purchase instead of entering.
            case EnterRoomWindowMode.HaveLevelAndBuying:
                roomDescription.Text = this.getNotEnoughSilverText(enterInfo.XmlDescription.Price);
                playerRoomLevel.gameObject.SetActiveRecursively(false);
                playerRoomLevelProgressBar.gameObject.SetActiveRecursively(false);
                researchButton.SetValueChangedDelegate(BuyButtonForMoney1WhenLevelEnough);
                break;
        }

        requirementEnergyValue.Text = enterInfo.PlayerRequirementEnergyValue.ToString();
        resultMoneyValue.Text = enterInfo.ResultMoneyValue.ToString();
        resultExpValue.Text = enterInfo.ResultExpValue.ToString();
        roomName.Text = enterInfo.RoomName;

        // The time label is set only when the resource parser exists; RoomModeState values not
        // listed here leave it unchanged.
        if (GS.resourceParser != null)
        {
            switch (enterInfo.RoomTimeMode)
            {
                case RoomModeState.DayText:
                    roomTime.Text = Localizator.getText("TextMode");
                    break;
                case RoomModeState.DayFigure:
                    roomTime.Text = Localizator.getText("FigureMode");
                    break;
                case RoomModeState.NightText:
                    roomTime.Text = Localizator.getText("NightMode");
                    break;
            }
        }

        // Each findable object loads its prefab by PrefabId from the entry-window items folder and
        // becomes a list item carrying the info as its Data.
        if (enterInfo.YouCanFindObjects != null)
        {
            foreach (InventoryObjectInfo invObjectInfo in enterInfo.YouCanFindObjects)
            {
                GameObject prefab = (GameObject)UnityEngine.Resources.Load("CollectionItems/EntryWindowItems/" + invObjectInfo.PrefabId, typeof(GameObject));
                var listItem = (IEZDragDrop) youCanFindList.CreateItem(prefab);
                listItem.Data = invObjectInfo;
            }
        }

        // Starts the list at its beginning so that the shown position matches scrollPos, which
        // begins at 0.
        youCanFindList.ScrollListTo(0);
        youCanFindList.RepositionItems();

        // The arrow buttons are wired only when the list has items. Each click moves 0.2 of the
        // scroll range. From 0.8, next gives 1.0; another next gives 1.2, which is clamped back to
        // 1, so further clicks at either end change nothing.
        if (youCanFindList && youCanFindList.Count > 0)
        {
            nextButton.SetValueChangedDelegate(delegate(IUIObject nb)
            {
                scrollPos = scrollPos + 0.2f;
                if (scrollPos > 1)
                {
                    scrollPos = 1;
                }
                youCanFindList.ScrollListTo(scrollPos);
                youCanFindList.RepositionItems();
            });

            prevButton.SetValueChangedDelegate(delegate(IUIObject pv)
            {
                scrollPos = scrollPos - 0.2f;
                if (scrollPos < 0)
                {
                    scrollPos = 0;
                }
                youCanFindList.ScrollListTo(scrollPos);
                youCanFindList.RepositionItems();
            });
        }

        // The icon is created last; it reads the room id stored above.
        this.CreateRoomIcon();
    }

    // Occurs when player clicks research button
    public void ResearchButtonClick(IUIObject obj)
    {
        // Marks the visit as a normal room entry, not match-3, before any branch uses the shared
        // info.
        enterWindowInfo.IsMatch3 = false;
        // In the tutorial, either room-click stage enters without an energy check or cost. At any
        // other tutorial stage the click only clears IsMatch3.
        if (TutorialController.TutorialEnabled())
        {
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM)
            {
                Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
                Utility.DisableActiveDialog();
                GS.currentEnterWindowInfo = enterWindowInfo;
                LoadRoom();
                Utility.DisableActiveDialog();
                RoomsController.Instance.ExitEnterWindow();
            }
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM)
            {
                Singleton<TutorialController>.GetSingleton().DestroyAllArrows();
                Utility.DisableActiveDialog();
                GS.currentEnterWindowInfo = enterWindowInfo;
                LoadRoom();
                Utility.DisableActiveDialog();
                RoomsController.Instance.ExitEnterWindow();
            }
        }
        else
        {
            // Outside the tutorial, entry costs energy. If the user or the window info is missing,
            // the click does nothing.
            if ((GS.UserInfo != null) && (enterWindowInfo != null))
            {
                // The check is inclusive: 5 energy against a requirement of 5 passes and leaves 0.
                if (GS.UserInfo.GetEnergy() >= enterWindowInfo.PlayerRequirementEnergyValue)
                {
                    Utility.DisableActiveDialog();
                    GS.currentEnterWindowInfo = enterWindowInfo;
                    // Energy is deducted and saved before the scene load starts, so the cost is
                    // already stored while the load coroutine waits.
                    GS.Player.AddEnergy(-enterWindowInfo.PlayerRequirementEnergyValue);
                    LocalSaver.save();

                    PlayerQuestAPI.setOpenRoomQuestsToComplete();

                    LoadRoom();
                    Utility.DisableActiveDialog();

                    RoomsController.Instance.ExitEnterWindow();
                }
                else
                {
                    // With too little energy, the global info is cleared so no room counts as
                    // current, and a dialog asks the player to eat. Accepting closes this window,
                    // then opens the inventory if the user holds a consumable item, otherwise the
                    // store on its energy tab. No second action is passed.
                    GS.currentEnterWindowInfo = null;

                    System.Action yesAction = delegate
                    {
                        RoomsController.Instance.ExitEnterWindow(delegate
                        {
                            if (GS.UserInfo.UserContainsConsumableItem())
                            {
                                StoreInventoryController.Instance.ShowInventory();
                            }
                            else
                            {
                                StoreInventoryController.Instance.ShowStoreWithTab(StoreTabType.EnergyTab);
                            }
                        });
                    };

                    Utility.ShowUniversalDialog(string.Empty, Localizator.getText("YouNeedEat"), Utility.CreateObject("Items/C00001"), yesAction, null);
                }
            }
        }
    }

    /// <summary>
    /// Gold purchase for a room above the player's level, ignored while a modal dialog is open or
    /// after an accepted click. With enough gold it spends the price, adds the trimmed room id as
    /// owned, records it as last unlocked, completes open-room quests and saves. It then refreshes
    /// room states and loads the room only once the window has exited.
    /// </summary>
    public void BuyButtonForMoney2WhenLevelNotEnough(IUIObject btn)
    {
        if (!Utility.ExistModalDialog && !buttonMoney2Clicked)
        {
            this.buttonMoney2Clicked = true;
            // The comparison is inclusive, so gold equal to the price is enough.
            if (Game.getMonetaryManager().TotalGold >= enterWindowInfo.XmlDescription.Money2Price)
            {
                Game.getMonetaryManager().RemoveGold(
                    enterWindowInfo.XmlDescription.Money2Price);

                PlayerRoomsAPI.addRoom(enterWindowInfo.RoomId.Trim());
                GameState.setLastUnlockedRoomId(enterWindowInfo.RoomId.Trim());
                PlayerQuestAPI.setOpenRoomQuestsToComplete();
                LocalSaver.save();
                RoomsController.Instance.UpdateRoomsStates();

                RoomsController.Instance.ExitEnterWindow(delegate
                    {
                        LoadRoom();
                    }
                );
            }
            else
            {                
                // Yes closes the window and opens the bank. No clears the click guard so the
                // button works again.
                System.Action yesAction = delegate
                    {
                        RoomsController.Instance.ExitEnterWindow(delegate
                            {
                                Singleton<BankController>.GetSingleton().ShowBank();
                            }
                        );
                    };
                
                System.Action noAction = delegate
                    {
                        this.buttonMoney2Clicked = false;
                    };

                Utility.ShowUniversalDialog(Localizator.getText("NotEnoughMoneyTitle"),
                                            Localizator.getText("NotEnoughMoneyBody"),
                                            Utility.CreateObject("Items/GOLD4"),
                                            yesAction,
                                            noAction);    
            }
        }
    }

    /// <summary>
    /// Silver purchase for a room whose level is met, wired to the research button in
    /// HaveLevelAndBuying. It follows the gold purchase's unlock sequence, spending the silver
    /// Price, then loads the room after the window exits.
    /// </summary>
    public void BuyButtonForMoney1WhenLevelEnough(IUIObject btn)
    {
        if (!Utility.ExistModalDialog && !buttonMoney1Clicked)
        {
            this.buttonMoney1Clicked = true;
            Game.getMonetaryManager().RemoveSilver(
                enterWindowInfo.XmlDescription.Price);

            PlayerRoomsAPI.addRoom(enterWindowInfo.RoomId.Trim());
            GameState.setLastUnlockedRoomId(enterWindowInfo.RoomId.Trim());
            PlayerQuestAPI.setOpenRoomQuestsToComplete();
            LocalSaver.save();
            RoomsController.Instance.UpdateRoomsStates();

            RoomsController.Instance.ExitEnterWindow(delegate
                {
                    LoadRoom();
                }
            );
        }
    }

    /// <summary>
    /// Variant of the silver purchase with the same unlock and save steps. Its exit callback is
    /// empty, so the window closes without loading a room.
    /// </summary>
    public void BuyButtonForMoney1WhenLevelEnoughMatch(IUIObject btn)
    {
        if (!Utility.ExistModalDialog && !buttonMoney1Clicked)
        {
            this.buttonMoney1Clicked = true;
            Game.getMonetaryManager().RemoveSilver(
                enterWindowInfo.XmlDescription.Price);

            PlayerRoomsAPI.addRoom(enterWindowInfo.RoomId.Trim());
            GameState.setLastUnlockedRoomId(enterWindowInfo.RoomId.Trim());
            PlayerQuestAPI.setOpenRoomQuestsToComplete();
            LocalSaver.save();
            RoomsController.Instance.UpdateRoomsStates();

            RoomsController.Instance.ExitEnterWindow(delegate
                {
                }
            );
        }
    }

    /// <summary>
    /// Editor aid that draws a green sphere of radius 3 at the buy button's world position, so
    /// localPositionOfBuyButton can be placed by eye.
    /// </summary>
    void OnDrawGizmos()
    {
        Gizmos.color = Color.green;
        Gizmos.DrawSphere(transform.TransformPoint(this.localPositionOfBuyButton), 3);
    }

    /// <summary>
    /// IPhone3GS and IPodTouchFifthGen get the first scene name; every other device gets the
    /// second, HD name. The coroutine runs on the GUIController singleton, which persists across
    /// scene loads, so it does not depend on this window's lifetime.
    /// </summary>
    private void LoadRoomOnDevice(string iphoneLevel, string ipadLevel)
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            Singleton<GUIController>.GetSingleton().StartCoroutine(loadLevelCor(iphoneLevel));
        }
        else
        {
            if (FCBinding.GetDeviceType() == FCDevice.IPodTouchFifthGen)
            {
                Singleton<GUIController>.GetSingleton().StartCoroutine(loadLevelCor(iphoneLevel));
            }
            else
            {
                Singleton<GUIController>.GetSingleton().StartCoroutine(loadLevelCor(ipadLevel));
            }
        }
    }

    /// <summary>
    /// Releases spawned monsters, if a generator exists, before publishing this window's info as
    /// the current room for the next scene.
    /// </summary>
    private void LoadRoom()
    {
        if (MonsterGenerator.Instance)
        {
            MonsterGenerator.Instance.ReleaseMonsters();
        }

        GS.currentEnterWindowInfo = enterWindowInfo;
        GS.currentEnterWindowInfo.IsMatch3 = false;

        // In the tutorial the scene follows the stage, not the room id; at any other stage nothing
        // loads.
        if (TutorialController.TutorialEnabled())
        {
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.WAIT_CLICK_ON_LIVING_ROOM)
            {
                LoadRoomOnDevice("Livingroom", "LivingroomHD");
            }
            if (Singleton<TutorialController>.GetSingleton().GetStage() == TutorialStages.CLICK_ON_BUTLERS_ROOM)
            {
                LoadRoomOnDevice("Butler's room", "Butler's roomHD");
            }
        }
        else
        {
            // Ids r1 to r7 each map to a day and a night scene. NightText picks the night scene;
            // DayText or any other mode, such as DayFigure, picks the day one. An id outside r1 to
            // r7 loads nothing. For example, r3 at NightText on a device other than the two small
            // ones loads Kitchen_NightHD.
            switch (enterWindowInfo.RoomId.Trim())
            {
                case "r1":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Livingroom", "LivingroomHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Livingroom_Night", "Livingroom_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Livingroom", "LivingroomHD");
                            break;
                    }
                    break;
                case "r2":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Butler's room", "Butler's roomHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Butler's room_Night", "Butler's room_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Butler's room", "Butler's roomHD");
                            break;
                    }
                    break;
                case "r3":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Kitchen", "KitchenHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Kitchen_Night", "Kitchen_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Kitchen", "KitchenHD");
                            break;
                    }
                    break;
                case "r4":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Laboratory", "LaboratoryHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Laboratory_Night", "Laboratory_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Laboratory", "LaboratoryHD");
                            break;
                    }
                    break;
                case "r5":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Bathroom", "BathroomHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Bathroom_Night", "Bathroom_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Bathroom", "BathroomHD");
                            break;
                    }
                    break;
                case "r6":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Library", "LibraryHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Library_Night", "Library_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Library", "LibraryHD");
                            break;
                    }
                    break;
                case "r7":
                    switch (enterWindowInfo.RoomTimeMode)
                    {
                        case RoomModeState.DayText:
                            LoadRoomOnDevice("Hunter's room", "Hunter's roomHD");
                            break;
                        case RoomModeState.NightText:
                            LoadRoomOnDevice("Hunter's room_Night", "Hunter's room_NightHD");
                            break;
                        default:
                            LoadRoomOnDevice("Hunter's room", "Hunter's roomHD");
                            break;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// Shows the wait overlay, waits two seconds of scaled game time, then loads the scene by name.
    /// </summary>
    IEnumerator loadLevelCor(string level)
    {
        Utility.CreateWaitTexture();
        yield return new WaitForSeconds(2.0f);
        Application.LoadLevel(level);
    }

    /// <summary>
    /// Attaches the room's icon as a child at a fixed local offset, rotated 4.7 degrees about Z.
    /// Ids outside r1 to r7 fall back to the r1 icon. Nothing is created if no window info was
    /// stored.
    /// </summary>
    private void CreateRoomIcon()
    {
        Vector3 ROOM_ICON_POSTIION = new Vector3(154.4f, 149.8f, 0.2f);
        float ROOM_ICON_ANGLE = 4.7f;
        if (this.enterWindowInfo != null)
        {
            GameObject roomIcon = null;
            switch (this.enterWindowInfo.RoomId.Trim())
            {
                case "r1":
                    roomIcon = Utility.CreateObject("RoomIcons/R1Icon");
                    break;
                case "r2":
                    roomIcon = Utility.CreateObject("RoomIcons/R2Icon");
                    break;
                case "r3":
                    roomIcon = Utility.CreateObject("RoomIcons/R3Icon");
                    break;
                case "r4":
                    roomIcon = Utility.CreateObject("RoomIcons/R4Icon");
                    break;
                case "r5":
                    roomIcon = Utility.CreateObject("RoomIcons/R5Icon");
                    break;
                case "r6":
                    roomIcon = Utility.CreateObject("RoomIcons/R6Icon");
                    break;
                case "r7":
                    roomIcon = Utility.CreateObject("RoomIcons/R7Icon");
                    break;
                default:
                    roomIcon = Utility.CreateObject("RoomIcons/R1Icon");
                    break;
            }

            if (roomIcon != null)
            {
                roomIcon.transform.parent = transform;
                roomIcon.transform.localScale = Vector3.one;
                roomIcon.transform.localPosition = ROOM_ICON_POSTIION;
                roomIcon.transform.localRotation = Quaternion.AngleAxis(ROOM_ICON_ANGLE, Vector3.forward);
            }
        }
    }
}
