/*
 * Plain IDataBean record of Id, Channel and URL that matches UpdateURLBean member for member. Its
 * strings read null until set.
 */
using ExcelParser;

public class WexinAppInfoBean : IDataBean
{
	private int id;
	private string channel;
	private string uRL;

	public int Id
	{
		get { return id; }
		set { id = value; }
	}
	public string Channel
	{
		get { return channel; }
		set { channel = value; }
	}
	public string URL
	{
		get { return uRL; }
		set { uRL = value; }
	}
}
