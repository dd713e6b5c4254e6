/*
 * Plain IDataBean record of an int ID and three strings. Setters store values unchecked, and unset
 * strings read as null.
 */
using ExcelParser;

public class Trail_NewBean : IDataBean
{
	private int iD;
	private string name;
	private string subject;
	private string vehicle;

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
	public string Subject
	{
		get { return subject; }
		set { subject = value; }
	}
	public string Vehicle
	{
		get { return vehicle; }
		set { vehicle = value; }
	}
}
