/// <summary>
/// Equipment slots; None and Max bracket the real slots, Hair through Feet.
/// </summary>
public enum EquipType
{
    None,
    Hair,
    Face,
    Chest,
    Pants,
    Feet,
    Max,
}
