// Stand-in for EZGUI's TransitionCompleteDelegate.
public delegate void TransitionCompleteDelegate(UIPanelBase panel, EZTransition transition);
