/// <summary>
/// Holds one task row of six ints (TaskId, GroupId, Taskcondition, FinishNum, RewardID and
/// RewardNum), each a get/set property that reads 0 until assigned.
/// </summary>
public class TaskBean : ExcelParser.IDataBean
{
    private int taskId;
    public int TaskId
    {
        get { return this.taskId; }
        set { this.taskId = value; }
    }

    private int groupId;
    public int GroupId
    {
        get { return this.groupId; }
        set { this.groupId = value; }
    }

    /// <summary>
    /// Taskcondition keeps its lower-case c, so its name differs in casing from the camel-cased
    /// members around it.
    /// </summary>
    private int taskcondition;
    public int Taskcondition
    {
        get { return this.taskcondition; }
        set { this.taskcondition = value; }
    }

    private int finishNum;
    public int FinishNum
    {
        get { return this.finishNum; }
        set { this.finishNum = value; }
    }

    private int rewardID;
    public int RewardID
    {
        get { return this.rewardID; }
        set { this.rewardID = value; }
    }

    private int rewardNum;
    public int RewardNum
    {
        get { return this.rewardNum; }
        set { this.rewardNum = value; }
    }

}
