/*
 * Holds one record of a play ID, three numbered Animal ints and three strings behind get/set
 * properties, and can be used wherever an IDataBean is expected. Unset strings read null.
 */
using ExcelParser;

public class word_planeBean : IDataBean
{
	private int iD;
	private int playID;
	/// <summary>
	/// Animal1 to Animal3 are separate ints that read 0 until set, and nothing checks them for
	/// duplicates.
	/// </summary>
	private int animal1;
	private int animal2;
	private int animal3;
	private string backgroundABname;
	private string playIcon;
	private string playIconABname;

	public int ID
	{
		get { return iD; }
		set { iD = value; }
	}
	public int PlayID
	{
		get { return playID; }
		set { playID = value; }
	}
	public int Animal1
	{
		get { return animal1; }
		set { animal1 = value; }
	}
	public int Animal2
	{
		get { return animal2; }
		set { animal2 = value; }
	}
	public int Animal3
	{
		get { return animal3; }
		set { animal3 = value; }
	}
	public string BackgroundABname
	{
		get { return backgroundABname; }
		set { backgroundABname = value; }
	}
	public string PlayIcon
	{
		get { return playIcon; }
		set { playIcon = value; }
	}
	public string PlayIconABname
	{
		get { return playIconABname; }
		set { playIconABname = value; }
	}
}
