/// <summary>
/// The endless grid of the class screen.
/// </summary>
public class ClassGridLayoutGroup : InfinityGridLayoutGroup
{
}
