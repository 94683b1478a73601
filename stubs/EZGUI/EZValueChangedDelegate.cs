// Stand-in for EZGUI's EZValueChangedDelegate.
public delegate void EZValueChangedDelegate(IUIObject obj);
