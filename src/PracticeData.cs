
/// <summary>
/// Holds one practice record: nine-slot arrays for awards, times and finish states, multi-question
/// counts and completion flags. The constructor zeroes all three arrays, which share length 9.
/// </summary>
public class PracticeData
{
    //均有 数据
    public PracticeStep maxStep = PracticeStep.None;
    public int[] award = new int[9];//奖励
    public float[] time = new float[9];//时间
    public int[] finishStep = new int[9];//完成情况

    //多题型
    public int correctCount;//多题型正确个数
    public int allCount;//多题型所有个数

    //课堂完成
    public bool isFinishVideo;
    public bool isFinishQuestion;//多题型完成

    //世界完成
    public bool isFinishAnimal;
    public bool isFinishWord;
    public bool isFinishHandbook1;
    public bool isFinishHandbook2;

    public PracticeData()
    {
        maxStep = PracticeStep.None;
        for (int i = 0; i < award.Length; i++)
        {
            award[i] = 0;
            time[i] = 0;
            finishStep[i] = 0;
        }
    }
}
