/*
 * Panel contract where showing and hiding report completion through an Action callback, plus a
 * visibility flag.
 */
using System;

public interface IPanelController
{
	void Show(Action actionCompleted);
	void Hide(Action actionCompleted);
	bool IsVisible {get;}
}
