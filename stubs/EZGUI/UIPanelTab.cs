// Stand-in for EZGUI's UIPanelTab: a radio tab among its sibling tabs; its value brings in or dismisses its panel.
using UnityEngine;

public class UIPanelTab : AutoSpriteControlBase
{
	public UIPanelBase panel;
	protected bool btnValue;

	public bool Value
	{
		get { return btnValue; }
		set
		{
			if (value)
			{
				foreach (UIPanelTab tab in transform.parent.GetComponentsInChildren<UIPanelTab>())
				{
					if (tab != this && tab.transform.parent == transform.parent && tab.btnValue)
						tab.Value = false;
				}
			}
			btnValue = value;
			if (panel != null)
				panel.StartTransition(value ? "Bring In Forward" : "Dismiss Forward");
		}
	}

	public override void Press()
	{
		if (controlIsEnabled)
			Value = true;
		base.Press();
	}
}
