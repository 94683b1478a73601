// Stand-in for the Prime31 Amazon IAP purchase receipt.
public class AmazonReceipt
{
	public string sku;

	public AmazonReceipt(string sku)
	{
		this.sku = sku;
	}
}
