/*
 * Holds one record of a play ID, a Times count, two WordAnswer ints, six numbered Option ints and
 * three strings behind get/set properties, and can be used wherever an IDataBean is expected. Each
 * property only reads or writes its own field.
 */
using ExcelParser;

public class word_ballBean : IDataBean
{
	private int iD;
	private int playID;
	private int times;
	/// <summary>
	/// Nothing here checks that WordAnswer1 or WordAnswer2 equals one of Option1 to Option6, so
	/// each is stored as given.
	/// </summary>
	private int wordAnswer1;
	private int wordAnswer2;
	/// <summary>
	/// The six options are separate fields, so an unset one reads 0, and code that needs them as a
	/// list must gather each property by name.
	/// </summary>
	private int option1;
	private int option2;
	private int option3;
	private int option4;
	private int option5;
	private int option6;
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
	public int Times
	{
		get { return times; }
		set { times = value; }
	}
	public int WordAnswer1
	{
		get { return wordAnswer1; }
		set { wordAnswer1 = value; }
	}
	public int WordAnswer2
	{
		get { return wordAnswer2; }
		set { wordAnswer2 = value; }
	}
	public int Option1
	{
		get { return option1; }
		set { option1 = value; }
	}
	public int Option2
	{
		get { return option2; }
		set { option2 = value; }
	}
	public int Option3
	{
		get { return option3; }
		set { option3 = value; }
	}
	public int Option4
	{
		get { return option4; }
		set { option4 = value; }
	}
	public int Option5
	{
		get { return option5; }
		set { option5 = value; }
	}
	public int Option6
	{
		get { return option6; }
		set { option6 = value; }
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
