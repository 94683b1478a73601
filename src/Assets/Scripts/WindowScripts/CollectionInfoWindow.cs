/*
 * Shows a collection's prefab view and its formatted reward text in a panel, and destroys the
 * panel after its dismiss transition when the close button is pressed.
 */
using UnityEngine;

public class CollectionInfoWindow : MonoBehaviour
{
    public SpriteText rewardText;
    public UIButton closeButton;
    public Vector3 localPositionOfCollectionView = new Vector3(0f, 0f, -0.2f);

    private GameObject view = null;

    Collection mCollection = null;

    public void Setup(Collection collection)
    {
        mCollection = collection;

        CreateView();

        rewardText.Text = GetRewardText();

		GameObject thisGO = gameObject;
		// Each press starts the dismiss transition and queues a one-time delegate that destroys
		// the window when that transition finishes.
		closeButton.SetValueChangedDelegate(delegate(IUIObject cb) 
		{ 
			base.GetComponent<UIPanel>().AddTempTransitionDelegate(delegate(UIPanelBase p, EZTransition t)
            {
                Destroy(thisGO);
            });
	        base.GetComponent<UIPanel>().StartTransition("Dismiss Forward");
		});
    }

    void CreateView()
    {
        GameObject thePrefab = mCollection.GetPrefab();
        view = Instantiate(thePrefab) as GameObject;
        view.transform.parent = transform;
        view.transform.localPosition = localPositionOfCollectionView;
    }

    string GetRewardText()
    {
        CollectionEffectsInfo theInfo = CollectionEffectsInfo.GetCollectionInfo(mCollection.Id);
        return theInfo.GetFormattedInfoString();
    }

    /// <summary>
    /// Draws a red marker in the editor at the point where the view is placed, so
    /// localPositionOfCollectionView can be adjusted visually.
    /// </summary>
    void OnDrawGizmos()
    {
        Vector3 worldPosition = transform.TransformPoint(localPositionOfCollectionView);
        Gizmos.color = Color.red;
        Gizmos.DrawSphere(worldPosition, 3.0f);
    }
}
