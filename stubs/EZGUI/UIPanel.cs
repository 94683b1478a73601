// Stand-in for EZGUI's UIPanel (see UIPanelBase).
public class UIPanel : UIPanelBase
{
}
