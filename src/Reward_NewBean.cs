/// <summary>
/// Holds one reward row as get/set properties with no checks: an int ID, a WrongTimes string, and
/// two reward slots, each with an int ID and an amount.
/// </summary>
public class Reward_NewBean : ExcelParser.IDataBean
{
    private int iD;
    public int ID
    {
        get { return this.iD; }
        set { this.iD = value; }
    }

    private string wrongTimes;
    public string WrongTimes
    {
        get { return this.wrongTimes; }
        set { this.wrongTimes = value; }
    }

    private int reword1ID;
    public int Reword1ID
    {
        get { return this.reword1ID; }
        set { this.reword1ID = value; }
    }

    /// <summary>
    /// Reword1Num is a string while Reword2Num is an int, so the first amount arrives as text and
    /// the second as a number.
    /// </summary>
    private string reword1Num;
    public string Reword1Num
    {
        get { return this.reword1Num; }
        set { this.reword1Num = value; }
    }

    private int reword2ID;
    public int Reword2ID
    {
        get { return this.reword2ID; }
        set { this.reword2ID = value; }
    }

    private int reword2Num;
    public int Reword2Num
    {
        get { return this.reword2Num; }
        set { this.reword2Num = value; }
    }

}
