/// <summary>
/// Holds one rubbish row in the same shape as Rubbish_CNBean. Its ID, name and type properties are
/// called GarbageID, GarbageName and GarbageType instead, so code that reads both classes cannot
/// use one set of property names.
/// </summary>
public class Rubbish_ENBean : ExcelParser.IDataBean
{
    private int garbageID;
    public int GarbageID
    {
        get { return this.garbageID; }
        set { this.garbageID = value; }
    }

    private string garbageName;
    public string GarbageName
    {
        get { return this.garbageName; }
        set { this.garbageName = value; }
    }

    private int garbageType;
    public int GarbageType
    {
        get { return this.garbageType; }
        set { this.garbageType = value; }
    }

    private string abName;
    public string AbName
    {
        get { return this.abName; }
        set { this.abName = value; }
    }

    private string rubbishVoice;
    public string RubbishVoice
    {
        get { return this.rubbishVoice; }
        set { this.rubbishVoice = value; }
    }

}
