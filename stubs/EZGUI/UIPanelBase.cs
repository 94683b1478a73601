// Stand-in for EZGUI's UIPanelBase: a transition shows ("Bring In ...") or hides ("Dismiss ...") the panel's
// GameObject at once (a panel with deactivateAllOnDismiss false stays active, only marked hidden), then runs and drops
// the delegates added with AddTempTransitionDelegate.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	protected TransitionCompleteDelegate tempTransCompleteDel;
	public bool deactivateAllOnDismiss = true;
	bool dismissed;

	public bool IsHidden()
	{
		return dismissed;
	}

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
	{
		tempTransCompleteDel += del;
	}

	public void StartTransition(string transName)
	{
		dismissed = !transName.StartsWith("Bring In");
		if (!dismissed)
		{
			if (!gameObject.activeSelf)
				gameObject.SetActiveRecursively(true);
		}
		else if (deactivateAllOnDismiss)
			gameObject.SetActiveRecursively(false);
		TransitionCompleteDelegate del = tempTransCompleteDel;
		tempTransCompleteDel = null;
		if (del != null)
			del(this, new EZTransition(transName));
	}
}
