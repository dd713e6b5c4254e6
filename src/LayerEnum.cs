/// <summary>
/// Layer names whose values follow declaration order, so reordering or inserting entries changes
/// them.
/// </summary>
public enum LayerEnum
{
    Default,
    UI,
    Ocean,
    OceanFar,
    OceanNear,
    Fish,
    Model,
    MySelf,
    OceanWall,
    OceanGround,
    OceanTopic,
    OceanRace,
    ObstructWall,
    Garbage,
    MapDoor,
    Vehicle,
    Knowledge,
    SmallModel,
}
