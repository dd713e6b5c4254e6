/// <summary>
/// Holds one rubbish row with ints RubbishID and RubbishType and strings RubbishName, AbName and
/// RubbishVoice. Each is a get/set property over a private field with no checks.
/// </summary>
public class Rubbish_CNBean : ExcelParser.IDataBean
{
    private int rubbishID;
    public int RubbishID
    {
        get { return this.rubbishID; }
        set { this.rubbishID = value; }
    }

    private string rubbishName;
    public string RubbishName
    {
        get { return this.rubbishName; }
        set { this.rubbishName = value; }
    }

    private int rubbishType;
    public int RubbishType
    {
        get { return this.rubbishType; }
        set { this.rubbishType = value; }
    }

    private string abName;
    public string AbName
    {
        get { return this.abName; }
        set { this.abName = value; }
    }

    /// <summary>
    /// AbName and RubbishVoice share their names and types with the members of RubbishBoxBean.
    /// </summary>
    private string rubbishVoice;
    public string RubbishVoice
    {
        get { return this.rubbishVoice; }
        set { this.rubbishVoice = value; }
    }

}
