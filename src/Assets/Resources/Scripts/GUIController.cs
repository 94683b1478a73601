/*
 * Keeps one persistent set of HUD buttons for the store, inventory and collections, and moves them
 * between a stock and a no-stock layout by animating each button's TranslateFromToCommand. Every
 * layout position is a fixed Vector3 whose x is 500 on IPhone3GS and 415 on any other device; y
 * varies by button and layout. The first instance survives scene loads and any later one is
 * destroyed. After every scene load, SetToggles shows the buttons only in the main room scenes
 * outside the tutorial.
 */
using UnityEngine;

public class GUIController : Singleton<GUIController>
{
    public UIButton storeButton;
    public UIButton inventoryButton;
    public UIButton collectionsButton;

    /// <summary>
    /// Duration given to every translation; both layout switches use it, so the three buttons move
    /// together.
    /// </summary>
    float mButtonAnimationTime = 0.3f;

    Vector3 GetSTOCK_STORE_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, -267.1f, -20);
        }
        else
        {
            return new Vector3(415, -267.1f, -20);
        }
    }

    Vector3 GetNO_STOCK_STORE_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, -212.8f, -20);
        }
        else
        {
            return new Vector3(415, -212.8f, -20);
        }
    }

    Vector3 GetSTOCK_INVENTORY_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, -101.1f, -20);
        }
        else
        {
            return new Vector3(415, -101.1f, -20);
        }
    }

    Vector3 GetNO_STOCK_INVENTORY_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, -5.44f, -20);
        }
        else
        {
            return new Vector3(415, -5.44f, -20);
        }
    }

    Vector3 GetNO_STOCK_COLLECTION_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, 191.4f, -20);
        }
        else
        {
            return new Vector3(415, 191.4f, -20);
        }
    }
    
    Vector3 GetSTOCK_COLLECTION_BTN_POSITION()
    {
        if (FCBinding.GetDeviceType() == FCDevice.IPhone3GS)
        {
            return new Vector3(500, 64.25f, -20);
        }
        else
        {
            return new Vector3(415, 64.25f, -20);
        }
    }

    /// <summary>
    /// Each button starts at its no-stock position and ends at its stock position. For example, on
    /// IPhone3GS the store button goes from (500, -212.8) to (500, -267.1).
    /// </summary>
    public void SetStockButtonPositions()
    {
        this.collectionsButton.GetComponent<TranslateFromToCommand>().Translate(this.GetNO_STOCK_COLLECTION_BTN_POSITION(), this.GetSTOCK_COLLECTION_BTN_POSITION(), mButtonAnimationTime);
        this.inventoryButton.GetComponent<TranslateFromToCommand>().Translate(this.GetNO_STOCK_INVENTORY_BTN_POSITION(), this.GetSTOCK_INVENTORY_BTN_POSITION(), mButtonAnimationTime);
        this.storeButton.GetComponent<TranslateFromToCommand>().Translate(this.GetNO_STOCK_STORE_BTN_POSITION(), this.GetSTOCK_STORE_BTN_POSITION(), mButtonAnimationTime);
    }
    /// <summary>
    /// Mirror of SetStockButtonPositions, with start and end swapped.
    /// </summary>
    public void SetNoStockButtonPositions()
    {
        this.collectionsButton.GetComponent<TranslateFromToCommand>().Translate(this.GetSTOCK_COLLECTION_BTN_POSITION(), this.GetNO_STOCK_COLLECTION_BTN_POSITION(), mButtonAnimationTime);
        this.inventoryButton.GetComponent<TranslateFromToCommand>().Translate(this.GetSTOCK_INVENTORY_BTN_POSITION(), this.GetNO_STOCK_INVENTORY_BTN_POSITION(), mButtonAnimationTime);
        this.storeButton.GetComponent<TranslateFromToCommand>().Translate(this.GetSTOCK_STORE_BTN_POSITION(), this.GetNO_STOCK_STORE_BTN_POSITION(), mButtonAnimationTime);
    }

    /// <summary>
    /// Static, so it outlives scene loads and records that a persistent instance already exists.
    /// </summary>
    private static bool alreadyExist = false;

	// Use this for initialization
	void Start () {
        // The first GUIController to start becomes the persistent one. A duplicate from a reloaded
        // scene destroys itself and returns before touching the buttons.
        if (!alreadyExist)
        {
            alreadyExist = true;
            DontDestroyOnLoad(this.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
            return;
        }

        SetToggles();
    }

    /// <summary>
    /// Outside the tutorial, the buttons show only in MainRoom or MainRoomHD. In the tutorial they
    /// are hidden in those scenes and left unchanged in any other.
    /// </summary>
    public void SetToggles()
    {
        if (TutorialController.TutorialEnabled())
        {
            if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
            {
                storeButton.gameObject.SetActiveRecursively(false);
                inventoryButton.gameObject.SetActiveRecursively(false);
                collectionsButton.gameObject.SetActiveRecursively(false);
            }
        }
        else
        {
            if (Utility.StringEqualsAny(Application.loadedLevelName, "MainRoom", "MainRoomHD"))
            {
                storeButton.gameObject.SetActiveRecursively(true);
                inventoryButton.gameObject.SetActiveRecursively(true);
                collectionsButton.gameObject.SetActiveRecursively(true);
            }
            else
            {
                storeButton.gameObject.SetActiveRecursively(false);
                inventoryButton.gameObject.SetActiveRecursively(false);
                collectionsButton.gameObject.SetActiveRecursively(false);
            }
        }
    }

    /// <summary>
    /// Runs after each scene load on the persistent instance, reapplying button visibility for the
    /// new scene.
    /// </summary>
    private void OnLevelWasLoaded(int lvl)
    {
        SetToggles();
    }
}
