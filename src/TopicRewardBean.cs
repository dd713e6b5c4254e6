/*
 * Holds one record of plain values behind public get/set properties, and implements IDataBean from
 * ExcelParser so it can be used wherever an IDataBean is expected. Each property reads and writes
 * only its own private field, with no check, conversion or shared state, so any value, including a
 * negative number or a null, is stored as given. A new instance has every int at 0 and every
 * string at null until something sets it.
 */
using ExcelParser;

public class TopicRewardBean : IDataBean
{
    private int iD;
    private int videoID;
    private int num;
    /// <summary>
    /// Teach1/Num1, Teach2/Num2 and Teach3/Num3 are separate fields, not an array, and so are the
    /// numbered PracticeReward, IntervalReward and RewardNum triples below. A fourth slot in any
    /// group needs a new field and a new property.
    /// </summary>
    private int teach1;
    private int num1;
    private int teach2;
    private int num2;
    private int teach3;
    private int num3;
    /// <summary>
    /// PracticeReward1 to 3 are strings, while the IntervalReward and RewardNum values beside them
    /// are ints. An unset PracticeReward reads as null, not as an empty string.
    /// </summary>
    private string practiceReward1;
    private int intervalReward1;
    private int rewardNum1;
    private string practiceReward2;
    private int intervalReward2;
    private int rewardNum2;
    private string practiceReward3;
    private int intervalReward3;
    private int rewardNum3;
    /// <summary>
    /// Rewards and RewardsNum stand apart from the numbered groups, and nothing here ties their
    /// values to the per-slot reward fields.
    /// </summary>
    private int rewards;
    private int rewardsNum;

    /// <summary>
    /// Nothing here keeps ID unique across instances, so two records with the same ID are both
    /// stored as given.
    /// </summary>
    public int ID
    {
        get { return iD; }
        set { iD = value; }
    }
    public int VideoID
    {
        get { return videoID; }
        set { videoID = value; }
    }
    public int Num
    {
        get { return num; }
        set { num = value; }
    }
    public int Teach1
    {
        get { return teach1; }
        set { teach1 = value; }
    }
    public int Num1
    {
        get { return num1; }
        set { num1 = value; }
    }
    public int Teach2
    {
        get { return teach2; }
        set { teach2 = value; }
    }
    public int Num2
    {
        get { return num2; }
        set { num2 = value; }
    }
    public int Teach3
    {
        get { return teach3; }
        set { teach3 = value; }
    }
    public int Num3
    {
        get { return num3; }
        set { num3 = value; }
    }
    public string PracticeReward1
    {
        get { return practiceReward1; }
        set { practiceReward1 = value; }
    }
    public int IntervalReward1
    {
        get { return intervalReward1; }
        set { intervalReward1 = value; }
    }
    public int RewardNum1
    {
        get { return rewardNum1; }
        set { rewardNum1 = value; }
    }
    public string PracticeReward2
    {
        get { return practiceReward2; }
        set { practiceReward2 = value; }
    }
    public int IntervalReward2
    {
        get { return intervalReward2; }
        set { intervalReward2 = value; }
    }
    public int RewardNum2
    {
        get { return rewardNum2; }
        set { rewardNum2 = value; }
    }
    public string PracticeReward3
    {
        get { return practiceReward3; }
        set { practiceReward3 = value; }
    }
    public int IntervalReward3
    {
        get { return intervalReward3; }
        set { intervalReward3 = value; }
    }
    public int RewardNum3
    {
        get { return rewardNum3; }
        set { rewardNum3 = value; }
    }
    public int Rewards
    {
        get { return rewards; }
        set { rewards = value; }
    }
    public int RewardsNum
    {
        get { return rewardsNum; }
        set { rewardsNum = value; }
    }
}
