/*
 * Creates pop-up hint windows from one prefab, which is loaded from Resources on first use and
 * cached in a static field. The Show methods differ only in placement: one converts a screen tap
 * to world space with an upward offset, one forces z to -50, and one uses the position as given.
 * Each then calls init to fill in the texts and hook the tap handler. A window closes itself when
 * tapped anywhere other than its background, once it has been open for more than 0.2 seconds.
 */
using UnityEngine;

public class HintWindow : MonoBehaviour
{
    public SpriteText itemName;
    public SpriteText itemDescription;

    public const float HINT_WINDOW_WIDTH = 282f;
    public const float HINT_WINDOW_HEIGHT = 178f;

    private static GameObject hintPrefab = null;

    /// <summary>
    /// This counts the seconds since the window appeared. Update advances it and Tap checks it, so
    /// taps in the first 0.2 seconds are ignored.
    /// </summary>
    private float timer = 0f;

    private static GameObject CreateActiveHint(Vector3 position)
    {
        if (!hintPrefab)
        {
            hintPrefab = Resources.Load("Hint/HintWindow", typeof(GameObject)) as GameObject;
        }
        return (Instantiate(hintPrefab, position, Quaternion.identity) as GameObject);
    }

    private static Vector3 TapPosition2WorldPosition(Vector3 tapPosition)
    {
        Vector3 wcoord = Camera.main.ScreenToWorldPoint(tapPosition);
        float x = wcoord.x;
        float y = wcoord.y + 124.6f;
        float z = -50f;

        return new Vector3(x, y, z);
    }

    public static void Show(InventoryObjectInfo inventoryObjectInfo, Vector3 tapPosition)
    {
        Vector3 worldPosition = TapPosition2WorldPosition(tapPosition);
        GameObject activeHintObj = CreateActiveHint(worldPosition);
        HintWindow hintWindow = activeHintObj.GetComponent<HintWindow>();
        hintWindow.init(inventoryObjectInfo);
    }

    public static void Show(string title, string message, Vector3 position)
    {
        position = new Vector3(position.x, position.y, -50f);
        GameObject activeHintObj = CreateActiveHint(position);
        HintWindow hintWindow = activeHintObj.GetComponent<HintWindow>();
        hintWindow.init(title, message);
    }

    public static void ShowInExactPosition(string title, string message, Vector3 position)
    {
        GameObject activeHintObj = CreateActiveHint(position);
        HintWindow hintWindow = activeHintObj.GetComponent<HintWindow>();
        hintWindow.init(title, message);
    }

    public void init(string title, string message)
    {
        // The handler goes to the first TapReceiver that GetComponentInChildren finds on the
        // window.
        gameObject.GetComponentInChildren<TapReceiver>().tapAction = new TapAction(Tap);

        itemName.Text = title;
        itemDescription.Text = message;
    }

    public void init(InventoryObjectInfo info)
    {
        gameObject.GetComponentInChildren<TapReceiver>().tapAction = new TapAction(Tap);

        itemName.Text = info.getNameLoc();
        // The description is chosen by object type. For an unrecognised type, an error is logged
        // and the description keeps whatever text the prefab had.
        switch (info.ObjectType)
        {
            case InventoryObjectType.Bonuses:
                itemDescription.Text = info.getBonusDescriptionLoc();
                break;
            case InventoryObjectType.ConsumableItems:
                itemDescription.Text = info.getConsumableDescriptionLoc();
                break;
            case InventoryObjectType.Items:
                itemDescription.Text = "On items unknown description";
                break;
            case InventoryObjectType.Tools:
                itemDescription.Text = info.getToolDescriptionLoc();
                break;
            default:
                Debug.LogError("HintWindow.init(): Unknow type of object!");
                break;
        }
    }

    public void Tap(Vector2 pos)
    {
        if (Utility.MCObjName(pos) != "HintWindowBackground" && timer > 0.2f)
        {
            Destroy(gameObject);
        }
    }

    void Update()
    {
        timer += Time.deltaTime;
    }
}
