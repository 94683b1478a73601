// Stand-in for EZGUI's UIPanelBase: a transition shows ("Bring In ...") or hides ("Dismiss ...") the panel's
// GameObject at once, then runs and drops the delegates added with AddTempTransitionDelegate.
using UnityEngine;

public class UIPanelBase : MonoBehaviour
{
	protected TransitionCompleteDelegate tempTransCompleteDel;

	public void AddTempTransitionDelegate(TransitionCompleteDelegate del)
	{
		tempTransCompleteDel += del;
	}

	public void StartTransition(string transName)
	{
		if (transName.StartsWith("Bring In"))
		{
			if (!gameObject.activeSelf)
				gameObject.SetActiveRecursively(true);
		}
		else
			gameObject.SetActiveRecursively(false);
		TransitionCompleteDelegate del = tempTransCompleteDel;
		tempTransCompleteDel = null;
		if (del != null)
			del(this, new EZTransition(transName));
	}
}
