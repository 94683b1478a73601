// Stand-in for EZGUI's UIListItem: a button that a UIScrollList holds.
public class UIListItem : UIButton
{
}
