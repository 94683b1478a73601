/// <summary>
/// Immutable description of one bank purchase: the store product id, whether it pays Money1 or
/// Money2, the amount granted, the price and the stock flag. StoreKitHandler.PurchaseSuccess reads
/// these values; Count is the base amount that a stock action may double, and Price is rounded up
/// to an int when reported. ToString lists all five values.
/// </summary>
public class BankProduct
{
    private string mProductId;
    private InventoryObjectInfo.ConsumableMoneyType mProductType;
    private int mCount;
    private float mPrice;
    private bool mIsStock;

    public BankProduct(string pid, InventoryObjectInfo.ConsumableMoneyType ptype, int pCount, float pPrice, bool pIsStock) {
        this.mProductId = pid;
        this.mProductType = ptype;
        this.mCount = pCount;
        this.mPrice = pPrice;
        this.mIsStock = pIsStock;
    }

    public string ProductId
    {
        get { return this.mProductId; }
    }

    public InventoryObjectInfo.ConsumableMoneyType ProductType
    {
        get { return this.mProductType; }
    }

    public int Count
    {
        get { return this.mCount; }
    }

    public float Price
    {
        get { return this.mPrice; }
    }
    
    public bool IsStock
    {
        get { return this.mIsStock; }
    }

    public override string ToString()
    {
        return string.Format("[BankProduct: ProductId={0}, ProductType={1}, Count={2}, Price={3} IsStock = {4}]", ProductId, ProductType, Count, Price, mIsStock);
    }
}
