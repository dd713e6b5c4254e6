/// <summary>
/// Ordered practice steps; None and Max bracket the real steps, Video through Food.
/// </summary>
public enum PracticeStep
{
    None,
    Video,
    Handbook_1,
    Handbook_2,
    Handbook_3,
    Name,
    Appearance,
    Food,
    Max,
}
