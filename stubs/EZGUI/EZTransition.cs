// Stand-in for EZGUI's EZTransition: names the panel transition that completed.
public class EZTransition
{
	public string name;

	public EZTransition(string name)
	{
		this.name = name;
	}
}
