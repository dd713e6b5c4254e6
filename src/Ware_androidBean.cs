/*
 * Holds one record of a name, a discount, two CNY strings, a price and twenty store identifier
 * strings behind get/set properties, and can be used wherever an IDataBean is expected. Each
 * property only reads or writes its own field, so an unset identifier reads null. Nothing here
 * picks an identifier for a given store; the caller chooses the property itself.
 */
using ExcelParser;

public class Ware_androidBean : IDataBean
{
	private int iD;
	private string name;
	/// <summary>
	/// Discount and Price are ints, while Original_CNY and CNY are strings. Only the CNY pair
	/// exists here, unlike the set of currencies in WareBean.
	/// </summary>
	private int discount;
	private string original_CNY;
	private string cNY;
	private int price;
	/// <summary>
	/// The store identifiers are twenty separate string fields rather than a map keyed by store, so
	/// supporting another store means adding a field and a matching property.
	/// </summary>
	private string huaweistoreID;
	private string oppostoreID;
	private string vivostoreID;
	private string miuistoreID;
	/// <summary>
	/// From here on each identifier name has tv before storeID, while the four above do not. This
	/// class treats the two groups the same way.
	/// </summary>
	private string mitvstoreID;
	private string huaweitvstoreID;
	private string hisensetvstoreID;
	private string kukaitvstoreID;
	private string leiniaotvstoreID;
	private string konkatvstoreID;
	private string oppotvstoreID;
	private string jmgotvstoreID;
	private string dangbeitvstoreID;
	private string wangsutvstoreID;
	private string leshitvstoreID;
	private string huanwangtvstoreID;
	private string chuangweitvstoreID;
	private string mifengtvstoreID;
	private string xiaputvstoreID;
	private string changhongtvstoreID;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}
	public string Name
	{
		get { return name; }
		set { name = value; }
	}
	public int Discount
	{
		get { return discount; }
		set { discount = value; }
	}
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
	public string HuaweistoreID
	{
		get { return huaweistoreID; }
		set { huaweistoreID = value; }
	}
	public string OppostoreID
	{
		get { return oppostoreID; }
		set { oppostoreID = value; }
	}
	public string VivostoreID
	{
		get { return vivostoreID; }
		set { vivostoreID = value; }
	}
	public string MiuistoreID
	{
		get { return miuistoreID; }
		set { miuistoreID = value; }
	}
	public string MitvstoreID
	{
		get { return mitvstoreID; }
		set { mitvstoreID = value; }
	}
	public string HuaweitvstoreID
	{
		get { return huaweitvstoreID; }
		set { huaweitvstoreID = value; }
	}
	public string HisensetvstoreID
	{
		get { return hisensetvstoreID; }
		set { hisensetvstoreID = value; }
	}
	public string KukaitvstoreID
	{
		get { return kukaitvstoreID; }
		set { kukaitvstoreID = value; }
	}
	public string LeiniaotvstoreID
	{
		get { return leiniaotvstoreID; }
		set { leiniaotvstoreID = value; }
	}
	public string KonkatvstoreID
	{
		get { return konkatvstoreID; }
		set { konkatvstoreID = value; }
	}
	public string OppotvstoreID
	{
		get { return oppotvstoreID; }
		set { oppotvstoreID = value; }
	}
	public string JmgotvstoreID
	{
		get { return jmgotvstoreID; }
		set { jmgotvstoreID = value; }
	}
	public string DangbeitvstoreID
	{
		get { return dangbeitvstoreID; }
		set { dangbeitvstoreID = value; }
	}
	public string WangsutvstoreID
	{
		get { return wangsutvstoreID; }
		set { wangsutvstoreID = value; }
	}
	public string LeshitvstoreID
	{
		get { return leshitvstoreID; }
		set { leshitvstoreID = value; }
	}
	public string HuanwangtvstoreID
	{
		get { return huanwangtvstoreID; }
		set { huanwangtvstoreID = value; }
	}
	public string ChuangweitvstoreID
	{
		get { return chuangweitvstoreID; }
		set { chuangweitvstoreID = value; }
	}
	public string MifengtvstoreID
	{
		get { return mifengtvstoreID; }
		set { mifengtvstoreID = value; }
	}
	public string XiaputvstoreID
	{
		get { return xiaputvstoreID; }
		set { xiaputvstoreID = value; }
	}
	public string ChanghongtvstoreID
	{
		get { return changhongtvstoreID; }
		set { changhongtvstoreID = value; }
	}
}
