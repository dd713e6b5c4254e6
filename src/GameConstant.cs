/// <summary>
/// 游戏常量
/// </summary>
public class GameConstant
{
    /// <summary>
    /// 课题练习区域，值为 PracticeData.finishStep 的下标（与 PracticeStep 一致）
    /// </summary>
    public enum PRACTICE_REGION
    {
        FAVORITE = PracticeStep.Name,
        APPEARANCE = PracticeStep.Appearance,
        FOOD = PracticeStep.Food,
    }
}
