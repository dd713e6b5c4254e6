using Entity;

/// <summary>
/// Plant actor, which adds nothing beyond entity storage.
/// </summary>
public class ActorPlant<T> : ActorParent<T> where T : PlantEntity
{
    #region Fields
    #endregion

    #region Functions
    #endregion
}

/// <summary>
/// Binds the generic ActorPlant to the plant entity type.
/// </summary>
public class ActorPlant : ActorPlant<PlantEntity>
{
}
