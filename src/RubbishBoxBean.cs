/// <summary>
/// Holds one box row with ints BoxID and BoxType, which read 0 until set, and strings AbName and
/// RubbishVoice, which read null until set.
/// </summary>
public class RubbishBoxBean : ExcelParser.IDataBean
{
    private int boxID;
    public int BoxID
    {
        get { return this.boxID; }
        set { this.boxID = value; }
    }

    private int boxType;
    public int BoxType
    {
        get { return this.boxType; }
        set { this.boxType = value; }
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
