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
/// Binds the generic ActorPlant to the plant entity type and offers the plant's name tip while it
/// is near the player and in view.
/// </summary>
public class ActorPlant : ActorPlant<PlantEntity>
{
    protected override void Update()
    {
        if (theEntity == null || theEntity.IsDontCanPlay()) return;
        MyselfEntity entity = OceanWorldManager.GetInstance().MyselfEntity;
        if (entity == null || !ActorVehicle.CanShowTips(entity)) return;
        CreatureEntityManager manager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (theEntity.IsNearMyselfPlayer() && theEntity.IsInView())
        {
            manager.AddShowTimePlant(theEntity.ModelName, theEntity.UUID);
        }
        else
        {
            manager.RemoveShowTimePlant(theEntity.ModelName, theEntity.UUID);
        }
    }
}
