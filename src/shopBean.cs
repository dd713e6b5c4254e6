/// <summary>
/// Holds one shop row of four ints (ShopId, MoneyType, Price and Level) as get/set properties that
/// read 0 until assigned and accept any int, negatives included.
/// </summary>
public class shopBean : ExcelParser.IDataBean
{
    private int shopId;
    public int ShopId
    {
        get { return this.shopId; }
        set { this.shopId = value; }
    }

    private int moneyType;
    public int MoneyType
    {
        get { return this.moneyType; }
        set { this.moneyType = value; }
    }

    private int price;
    public int Price
    {
        get { return this.price; }
        set { this.price = value; }
    }

    private int level;
    public int Level
    {
        get { return this.level; }
        set { this.level = value; }
    }

}
