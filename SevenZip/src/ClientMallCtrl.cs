/// <summary>
/// One mall entry. SetPriceAndDiscountInfo sets isDiscount when price differs from promote, and
/// maps resType 0 to Gem and 1 to Gold; any other resType leaves priceType unchanged.
/// </summary>
public class ClientMallCtrl
{
    public PriceType priceType;
    public bool isDiscount;
    public string flag;
    public string itemId;
    public int price;
    public int promote;
    public int resType;
    public int type;
    public int order;

    public void SetPriceAndDiscountInfo()
    {
        if (this.price == this.promote)
        {
            isDiscount = false;
        }
        else
        {
            isDiscount = true;
        }
        if (this.resType == 0)
        {
            priceType = PriceType.Gem;
        }
        else if (resType == 1)
        {
            priceType = PriceType.Gold;
        }
    }
}
