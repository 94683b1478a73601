// Stand-in for the Prime31 Amazon IAP item data (an item the store offers).
public class AmazonItem
{
	public string sku;
	public string title;

	public AmazonItem(string sku)
	{
		this.sku = sku;
		title = sku;
	}
}
