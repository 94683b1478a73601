/*
 * Currencies a product can be priced in: silver is 0, gold is 1.
 */
namespace Framework
{
    public enum ProductMoneyType
    {
        silver = 0,
        gold
    }
}
