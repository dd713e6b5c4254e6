/// <summary>
/// 一段单位动画的名字
/// </summary>
public class UnitAnim
{
    public string animationName;
}
