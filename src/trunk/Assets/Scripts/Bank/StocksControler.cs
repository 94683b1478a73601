/*
 * Fetches the current promotion from a game server as JSON, keeps a double-money stock and an
 * optional bonus stock built from it, and decides which one is active for the player. The download
 * runs as a coroutine; once it is parsed, and when no tutorial runs, it creates a persistent map
 * countdown view and may queue an info dialog that waits until no other dialog is open. Update
 * ticks the map countdown once a second in the main room scenes and removes the view once no
 * promotion is valid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[AddComponentMenu("FC2/BankStockController")]
public class BankStockController : Singleton<BankStockController>, IStockController {
    /// <summary>
    /// None is returned whenever the player is missing, is below level 3, no stock was read, or
    /// both stocks have ended.
    /// </summary>
    public enum StockType {
        DoubleMoney,
        Bonus,
        None
    }

    private const string STOCK_SERVER_PATH = "http://game-server.example/stocks/getStock.php";

    /// <summary>
    /// Set after every successful download, even when the reply lacks fields; IsActionValid
    /// requires it to be non-null before the bonus stock is considered at all.
    /// </summary>
    private StockInfo mCurrentStockInfo;
    /// <summary>
    /// Replaced only when a reply carries a bonus_stock object, so a later reply without one keeps
    /// the earlier bonus stock.
    /// </summary>
    private BonusStockInfo mCurrentBonusStockInfo;
    private bool mStockMapViewCreated;
    private StockMapView mStockMapView;
    private GameObject mStockInfoDialogPrefab;

    /// <summary>
    /// Static so the check spans scene loads: the first instance survives via DontDestroyOnLoad and
    /// any later copy destroys itself in Awake.
    /// </summary>
    private static bool mStockControllerExist = false;

    private Vector3 STOCK_INFO_DIALOG_PREFAB_POSITION = new Vector3(0, 0, -300);

    /// <summary>
    /// Set when the info dialog is shown; showStockView does nothing once it is true.
    /// </summary>
    bool stockDialogAkreadyWasVisible = false;
    private Vector3 GetStockMapViewPosition() {
        if(FCBinding.GetDeviceType() == 1) {
            return new Vector3(500,223, -20);
        } else {
            return new Vector3(415,200, -20);
        }
    }

    private float mStockViewUpdateTimer = 1.0f;



    void Awake() {
        if(!mStockControllerExist) {
            mStockControllerExist = true;
            DontDestroyOnLoad(gameObject);
        } else {
            Destroy(gameObject);
            return ;
        }
        
    }

    /// <summary>
    /// The map view survives scene loads, so it is shown only in the main room scenes and hidden
    /// elsewhere. A fresh download is requested in the main room when no promotion is valid and
    /// TutorialEnabled returns true.
    /// </summary>
    void OnLevelWasLoaded(int lvl) {
        if(mStockMapViewCreated) {
            if(Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
                mStockMapView.gameObject.SetActiveRecursively(true);
            } else {
                mStockMapView.gameObject.SetActiveRecursively(false);
            }
        }


        if(!IsActionValid() && TutorialController.TutorialEnabled() && Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
            ReadInfoAsync(true);
        }
    }

    public void ReadInfoAsync(bool showDialog) {
        StartCoroutine(cor_ReadInfoAsync(showDialog));
    }



    /// <summary>
    /// Returns the double-money stock when it is active, otherwise the bonus stock when that is
    /// active, else null; the choice follows GetActiveStockType, so an ended stock is not returned.
    /// </summary>
    public StockInfoBase GetInfo() {
        if(GetActiveStockType() == StockType.DoubleMoney) {
            return mCurrentStockInfo;
        } else if(GetActiveStockType() == StockType.Bonus) {
            return mCurrentBonusStockInfo;
        } else  {
            return null;
        }
    }


    public void ResetController() {
        DestroyStockMapView();
    }

    /// <summary>
    /// True only when a stock was read, the player exists and is at least level 3, and either stock
    /// has not ended; the double-money stock is checked first. Example: a double-money end in the
    /// past and a bonus end an hour ahead gives true.
    /// </summary>
    public bool IsActionValid() {
        if(mCurrentStockInfo != null && GS.Player != null && GS.Player.GetLevel() >= 3){
            if(mCurrentStockInfo.IsStockValid()) {
                return true;
            } else if(mCurrentBonusStockInfo != null && mCurrentBonusStockInfo.IsStockValid()) {
                return true;
            }else{
                return false;
            }
        } else {
            return false;
        }
    }

    /// <summary>
    /// Same conditions as IsActionValid, returning which stock satisfied them; DoubleMoney wins
    /// when both are running.
    /// </summary>
    public StockType GetActiveStockType() {
        if(mCurrentStockInfo != null && GS.Player != null && GS.Player.GetLevel() >= 3){
            if(mCurrentStockInfo.IsStockValid()) {
                return StockType.DoubleMoney;
            } else if(mCurrentBonusStockInfo != null && mCurrentBonusStockInfo.IsStockValid()) {
                return StockType.Bonus;
            }else{
                return StockType.None;
            }
        } else {
            return StockType.None;
        }
    }


    /// <summary>
    /// GUI button positions switch to the stock layout before the view appears; the prefab depends
    /// on the active stock type, and the instance is kept across scene loads like this controller.
    /// </summary>
    private void CreateStockMapView() {
        if(Singleton<GUIController>.GetSingleton(false)) {
            Singleton<GUIController>.GetSingleton(false).SetStockButtonPositions();
        }

        GameObject go = PrefabsHolder.GetStockMapViewPrefab(GetActiveStockType());

        var instanceGO = Instantiate(go, GetStockMapViewPosition(), Quaternion.identity) as GameObject;
        DontDestroyOnLoad(instanceGO);

        mStockMapView = instanceGO.GetComponent<StockMapView>();
        mStockMapView.SetupView();
        mStockMapViewCreated = true;
    }

    /// <summary>
    /// Clearing the flag lets a later download or showStockView create a new view; button positions
    /// go back to the no-stock layout.
    /// </summary>
    private void DestroyStockMapView() {
        if(mStockMapView) {
            mStockMapViewCreated = false;
            if(mStockMapView.gameObject) {
                Destroy(mStockMapView.gameObject);
            }
            if(Singleton<GUIController>.GetSingleton(false)) {
                Singleton<GUIController>.GetSingleton(false).SetNoStockButtonPositions();
            }
        }
    }
    /// <summary>
    /// Polls once per frame until neither an active nor a modal dialog exists, then shows the
    /// dialog for the active stock type unless a tutorial is running; either way the coroutine ends
    /// after that check.
    /// </summary>
    private IEnumerator cor_ShowStockInfoDialog() {
        while(true) {
            if(Utility.ExistActiveDialog || Utility.ExistModalDialog) {
                yield return new WaitForEndOfFrame();
            } else if(!Utility.ExistActiveDialog && !Utility.ExistModalDialog) {
                if(!TutorialController.TutorialEnabled()) {
                    mStockInfoDialogPrefab = PrefabsHolder.GetStockInfoViewDialogPrefab(GetActiveStockType());
                    var instance = Instantiate(mStockInfoDialogPrefab, STOCK_INFO_DIALOG_PREFAB_POSITION, Quaternion.identity) as GameObject;
                    instance.GetComponent<StockInfoViewDialog>().SetupDialog();
                    stockDialogAkreadyWasVisible = true;
                    break;
                } else {
                    break;
                }
            }
        }
    }

    private IEnumerator cor_ReadInfoAsync(bool showDialog) {
        var request = new WWW(STOCK_SERVER_PATH);
        yield return request;
        // On a network error nothing changes: both stock fields keep their previous values and no
        // view is created.
        if(request.error != null) {
            Debug.LogError("Error of request stock info from server: " + request.error);
        } else {
            string desc = string.Empty;
            string bank_desc = string.Empty;
            long time_end = 0;

            // A reply that is not a JSON object leaves the defaults, so the double-money stock
            // below gets empty texts and end time 0, the Unix epoch, which counts as already over.
            Hashtable hashTable = MiniJSON.jsonDecode(request.text) as Hashtable;

            if(hashTable != null) {
                var enumerator = hashTable.GetEnumerator();
                while(enumerator.MoveNext()) {
                    var pair = (DictionaryEntry)enumerator.Current;
                    switch(pair.Key.ToString().Trim()) {
                        case "desc" :
                            desc = pair.Value.ToString();
                            break;

                        case "desc_bank" :
                            bank_desc = pair.Value.ToString();
                            break;

                        case "time_end" :
                            // long.Parse throws on a non-numeric value, which ends the coroutine
                            // before mCurrentStockInfo is replaced.
                            time_end = long.Parse(pair.Value.ToString());
                            break;
                        case "bonus_stock" :
                            Hashtable ht = pair.Value as Hashtable;
                            if(ht != null) {
                                mCurrentBonusStockInfo = getBonusStockInfo(ht);
                            }
                            break;
                    }
                }
            }
            mCurrentStockInfo = new StockInfo(desc, bank_desc, time_end);

            if(!TutorialController.TutorialEnabled()) {
                // The flag stops a second map view from being created on repeated downloads.
                if(!mStockMapViewCreated && IsActionValid()) {
                    CreateStockMapView();
                }
                if(IsActionValid() && showDialog) {
                    // A dialog is queued only when none exists yet, so repeated downloads do not
                    // stack dialogs.
                    StockInfoViewDialog[] dialogs = U.FindObjectsOfType<StockInfoViewDialog>();
                    if(dialogs.Length == 0) {
                        StartCoroutine(cor_ShowStockInfoDialog());
                    }
                }
            }          
        }
    }
    /// <summary>
    /// Acts only until the info dialog has been shown once, creating the map view if needed and
    /// queueing the dialog while a stock is valid.
    /// </summary>
    public void showStockView() {
            if(!stockDialogAkreadyWasVisible) {
                if(!mStockMapViewCreated && IsActionValid()) {
                    CreateStockMapView();
                }
                if(IsActionValid()) {
                    StartCoroutine(cor_ShowStockInfoDialog());
                }
            }
        
    }


    /// <summary>
    /// Unknown keys are ignored and only offer_1 to offer_3 are read, each given its key as its id;
    /// a time_end that fails to parse stays 0, which makes the bonus stock count as ended.
    /// </summary>
    private BonusStockInfo getBonusStockInfo(Hashtable ht) {
        string desc = string.Empty;
        string desc_bank = string.Empty;
        long time_end = 0;
        List<Offer> offers = new List<Offer> ();
        var enumerator = ht.GetEnumerator();
        while(enumerator.MoveNext()) {
            var pair = (DictionaryEntry)enumerator.Current;
            switch(pair.Key.ToString().Trim()) {
                case "desc" :
                    desc = pair.Value.ToString();
                    break;
                case "desc_bank" :
                    desc_bank = pair.Value.ToString();
                    break;
                case "time_end" :
                    long.TryParse(pair.Value.ToString(), out time_end);
                    break;
                case "offer_1" :
                    Hashtable offer1 = pair.Value as Hashtable;
                    if(offer1 != null) {
                        Offer of1 = getOffer(offer1, "offer_1");
                        offers.Add(of1);
                    }
                    break;
                case "offer_2" :
                    Hashtable offer2 = pair.Value as Hashtable;
                    if(offer2 != null) {
                        Offer of2 = getOffer(offer2, "offer_2");
                        offers.Add(of2);
                    }
                    break;
                case "offer_3" :
                    Hashtable offer3 = pair.Value as Hashtable;
                    if(offer3 != null) {
                        Offer of3 = getOffer(offer3, "offer_3");
                        offers.Add(of3);
                    }
                    break;
            }
        }
        return new BonusStockInfo(desc,desc_bank,time_end ,offers);
    }

    /// <summary>
    /// Missing keys leave empty text, count 0 or an empty item map in the built Offer.
    /// </summary>
    private Offer getOffer(Hashtable ht, string offer_id) {
        int count = 0;
        string tooltip_eng = string.Empty;
        string after_message_eng = string.Empty;
        string tooltip_rus = string.Empty;
        string after_message_rus = string.Empty;
        string type = string.Empty;

        Dictionary<string,int> bonus_items_array = new Dictionary<string, int>();
        var enumerator = ht.GetEnumerator();
        while(enumerator.MoveNext()) {
            var pair = (DictionaryEntry)enumerator.Current;
            switch(pair.Key.ToString().Trim()) {
                case "count" :
                    int.TryParse(pair.Value.ToString(), out count);
                    break;
                case "tooltip_eng" :
                    tooltip_eng = pair.Value.ToString();
                    break;
                case "after_message_eng" :
                    after_message_eng = pair.Value.ToString();
                    break;
                case "tooltip_rus" :
                    tooltip_rus = pair.Value.ToString();
                    break;
                case "after_message_rus" :
                    after_message_rus = pair.Value.ToString();
                    break;
                case "type" :
                    type = pair.Value.ToString().Trim();
                    break;
                // Expects a list of [item, amount] pairs: entries shorter than two or with a
                // non-integer amount are skipped, and a repeated item keeps its first amount, so
                // [["a","5"],["a","3"]] yields a=5.
                case "bonus_items_ary" :
                    ArrayList bonus_items_input = pair.Value as ArrayList;
                    foreach(var ar in bonus_items_input) {
                        ArrayList itemAndCount = ar as ArrayList;
                        int c = 0;
                        if(itemAndCount.Count >= 2 && int.TryParse(itemAndCount[1].ToString(), out c)) {
                            string item = itemAndCount[0].ToString().Trim();
                            if(!bonus_items_array.ContainsKey(item)) {
                                bonus_items_array.Add(item, c);
                            }
                        }
                    }
                    break;

            }
        }
        return new Offer(offer_id, count, tooltip_eng, after_message_eng, tooltip_rus,after_message_rus,type, bonus_items_array);
    }

    /// <summary>
    /// Outside the main room scenes nothing runs, so an ended promotion's view is removed only once
    /// the player is back there.
    /// </summary>
    void Update() {
        if(Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD")) {
            if(IsActionValid()) {

                // Counts down frame time and refreshes the map countdown once per second rather
                // than every frame.
                mStockViewUpdateTimer -= Time.deltaTime;
                if(mStockViewUpdateTimer <= 0.0f) {
                    mStockViewUpdateTimer = 1.0f;			
                    if(mStockMapViewCreated && mStockMapView) {
                        mStockMapView.UpdateTime();
                    }
                }

            } else if(mStockMapViewCreated && !IsActionValid()) {
                DestroyStockMapView();
            }
        }
    }
    /// <summary>
    /// Looks up an offer by id in the current bonus stock whether or not that stock is still valid;
    /// null when none was read or the id is absent.
    /// </summary>
    public Offer getOffer(string offer_id) {
        if(mCurrentBonusStockInfo != null) {
            return mCurrentBonusStockInfo.getOffer(offer_id);
        } else {
            return null;
        }
    }
}
