/// <summary>
/// Watch target kind, creature or vehicle, with Creature as the zero default.
/// </summary>
public enum WatchTargetType
{
    Creature,
    Vehicle,
}
