/// <summary>
/// Holds an int ID, which reads 0 until set, and a Represent string, which stays null until set.
/// </summary>
public class Represent_CNBean : ExcelParser.IDataBean
{
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private string represent;
    public string Represent
    {
        get { return this.represent; }
        set { this.represent = value; }
    }

}
