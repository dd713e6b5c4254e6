/// <summary>
/// 答题副本的阶段，数值与服务器下发的 Step 一致
/// </summary>
public enum QuestionStep
{
    /// <summary>
    /// Zero, the default value of an unset QuestionStep field, is the idle stage.
    /// </summary>
    Q_FB_STATE_IDL = 0,
    Q_FB_STATE_ENTER = 1,
    Q_FB_STATE_QUESTION = 2,
    Q_FB_STATE_ANSWER = 3,
    Q_FB_STATE_SHOW = 4,
    Q_FB_STATE_ENGRY = 5,
    Q_FB_STATE_SETTLE = 6,
    Q_FB_STATE_OVER = 7,
}
