// Stand-in for EZGUI's IEZDragDrop (only the data slot the game uses).
public interface IEZDragDrop
{
	object Data { get; set; }
}
