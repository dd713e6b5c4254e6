/*
 * Holds one record of map, subject, duration, store identifiers and per-currency values behind
 * get/set properties, and can be used wherever an IDataBean is expected. Every property passes
 * straight to its private field with no parsing or check. The currency strings therefore stay
 * exactly as set, an unset one reads null, and unset ints read 0. Members are independent, so
 * changing Discount, Price or an Original_ value updates no other member.
 */
using ExcelParser;

public class WareBean : IDataBean
{
    private int iD;
    /// <summary>
    /// Map is a string here but an int in TrailBean, even though both classes also have Wall,
    /// BornPoint, Subject and Vehicle strings.
    /// </summary>
    private string map;
    private string wall;
    private string bornPoint;
    private string subject;
    /// <summary>
    /// Duration, Type and BuyTimes are ints with no range limits, so a negative value is stored as
    /// given.
    /// </summary>
    private int duration;
    private int type;
    private int buyTimes;
    private string vehicle;
    /// <summary>
    /// AppstoreWareID and AppstoreWareID_oversea are two separate strings, and nothing here chooses
    /// between them.
    /// </summary>
    private string appstoreWareID;
    private string appstoreWareID_oversea;
    /// <summary>
    /// Discount and Price are ints, whereas the per-currency amounts are strings, so doing
    /// arithmetic with an amount first needs the string parsed.
    /// </summary>
    private int discount;
    /// <summary>
    /// Each currency code has an Original_ string followed by a plain string of the same code, for
    /// CNY, USD, GBP, CAD, AUD, NZD, SGD, HKD, TWD and JPY. The int Price sits between the CNY pair
    /// and the USD pair. Adding a currency means adding a new pair of fields and properties.
    /// </summary>
    private string original_CNY;
    private string cNY;
    private int price;
    private string original_USD;
    private string uSD;
    private string original_GBP;
    private string gBP;
    private string original_CAD;
    private string cAD;
    private string original_AUD;
    private string aUD;
    private string original_NZD;
    private string nZD;
    private string original_SGD;
    private string sGD;
    private string original_HKD;
    private string hKD;
    private string original_TWD;
    private string tWD;
    private string original_JPY;
    private string jPY;

    public int ID
    {
        get { return iD; }
        set { iD = value; }
    }
    public string Map
    {
        get { return map; }
        set { map = value; }
    }
    public string Wall
    {
        get { return wall; }
        set { wall = value; }
    }
    public string BornPoint
    {
        get { return bornPoint; }
        set { bornPoint = value; }
    }
    public string Subject
    {
        get { return subject; }
        set { subject = value; }
    }
    public int Duration
    {
        get { return duration; }
        set { duration = value; }
    }
    public int Type
    {
        get { return type; }
        set { type = value; }
    }
    public int BuyTimes
    {
        get { return buyTimes; }
        set { buyTimes = value; }
    }
    public string Vehicle
    {
        get { return vehicle; }
        set { vehicle = value; }
    }
    public string AppstoreWareID
    {
        get { return appstoreWareID; }
        set { appstoreWareID = value; }
    }
    public string AppstoreWareID_oversea
    {
        get { return appstoreWareID_oversea; }
        set { appstoreWareID_oversea = value; }
    }
    public int Discount
    {
        get { return discount; }
        set { discount = value; }
    }
    /// <summary>
    /// Original_CNY and CNY are independent. Setting one leaves the other as it was, which is null
    /// if it was never set.
    /// </summary>
    public string Original_CNY
    {
        get { return original_CNY; }
        set { original_CNY = value; }
    }
    public string CNY
    {
        get { return cNY; }
        set { cNY = value; }
    }
    public int Price
    {
        get { return price; }
        set { price = value; }
    }
    public string Original_USD
    {
        get { return original_USD; }
        set { original_USD = value; }
    }
    public string USD
    {
        get { return uSD; }
        set { uSD = value; }
    }
    public string Original_GBP
    {
        get { return original_GBP; }
        set { original_GBP = value; }
    }
    public string GBP
    {
        get { return gBP; }
        set { gBP = value; }
    }
    public string Original_CAD
    {
        get { return original_CAD; }
        set { original_CAD = value; }
    }
    public string CAD
    {
        get { return cAD; }
        set { cAD = value; }
    }
    public string Original_AUD
    {
        get { return original_AUD; }
        set { original_AUD = value; }
    }
    public string AUD
    {
        get { return aUD; }
        set { aUD = value; }
    }
    public string Original_NZD
    {
        get { return original_NZD; }
        set { original_NZD = value; }
    }
    public string NZD
    {
        get { return nZD; }
        set { nZD = value; }
    }
    public string Original_SGD
    {
        get { return original_SGD; }
        set { original_SGD = value; }
    }
    public string SGD
    {
        get { return sGD; }
        set { sGD = value; }
    }
    public string Original_HKD
    {
        get { return original_HKD; }
        set { original_HKD = value; }
    }
    public string HKD
    {
        get { return hKD; }
        set { hKD = value; }
    }
    public string Original_TWD
    {
        get { return original_TWD; }
        set { original_TWD = value; }
    }
    public string TWD
    {
        get { return tWD; }
        set { tWD = value; }
    }
    public string Original_JPY
    {
        get { return original_JPY; }
        set { original_JPY = value; }
    }
    public string JPY
    {
        get { return jPY; }
        set { jPY = value; }
    }
}
