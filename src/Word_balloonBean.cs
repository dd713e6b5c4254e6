/*
 * Holds one record of a play ID, two QuestionWord ints, a Times count, fourteen numbered Qusetion
 * ints and three strings behind get/set properties, and can be used wherever an IDataBean is
 * expected. Every property reads or writes only its own private field, so unset ints read 0 and
 * unset strings read null.
 */
using ExcelParser;

public class Word_balloonBean : IDataBean
{
	private int iD;
	private int playID;
	/// <summary>
	/// QuestionWord1 and QuestionWord2 are plain ints, and nothing here checks them against any of
	/// the Qusetion values.
	/// </summary>
	private int questionWord1;
	private int questionWord2;
	private int times;
	/// <summary>
	/// Qusetion1 to Qusetion14 are fourteen separate fields, not an array, so code that walks them
	/// must name each property. An unset slot reads 0, which cannot be told apart from a slot
	/// explicitly set to 0.
	/// </summary>
	private int qusetion1;
	private int qusetion2;
	private int qusetion3;
	private int qusetion4;
	private int qusetion5;
	private int qusetion6;
	private int qusetion7;
	private int qusetion8;
	private int qusetion9;
	private int qusetion10;
	private int qusetion11;
	private int qusetion12;
	private int qusetion13;
	private int qusetion14;
	/// <summary>
	/// word_ballBean and word_planeBean declare these same three strings, but the three classes
	/// share nothing beyond implementing IDataBean.
	/// </summary>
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
	public int QuestionWord1
	{
		get { return questionWord1; }
		set { questionWord1 = value; }
	}
	public int QuestionWord2
	{
		get { return questionWord2; }
		set { questionWord2 = value; }
	}
	/// <summary>
	/// Times is an int with no lower limit, so zero or a negative number is stored as given.
	/// </summary>
	public int Times
	{
		get { return times; }
		set { times = value; }
	}
	public int Qusetion1
	{
		get { return qusetion1; }
		set { qusetion1 = value; }
	}
	public int Qusetion2
	{
		get { return qusetion2; }
		set { qusetion2 = value; }
	}
	public int Qusetion3
	{
		get { return qusetion3; }
		set { qusetion3 = value; }
	}
	public int Qusetion4
	{
		get { return qusetion4; }
		set { qusetion4 = value; }
	}
	public int Qusetion5
	{
		get { return qusetion5; }
		set { qusetion5 = value; }
	}
	public int Qusetion6
	{
		get { return qusetion6; }
		set { qusetion6 = value; }
	}
	public int Qusetion7
	{
		get { return qusetion7; }
		set { qusetion7 = value; }
	}
	public int Qusetion8
	{
		get { return qusetion8; }
		set { qusetion8 = value; }
	}
	public int Qusetion9
	{
		get { return qusetion9; }
		set { qusetion9 = value; }
	}
	public int Qusetion10
	{
		get { return qusetion10; }
		set { qusetion10 = value; }
	}
	public int Qusetion11
	{
		get { return qusetion11; }
		set { qusetion11 = value; }
	}
	public int Qusetion12
	{
		get { return qusetion12; }
		set { qusetion12 = value; }
	}
	public int Qusetion13
	{
		get { return qusetion13; }
		set { qusetion13 = value; }
	}
	public int Qusetion14
	{
		get { return qusetion14; }
		set { qusetion14 = value; }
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
