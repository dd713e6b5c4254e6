/// <summary>
/// 场景中载具的行为组件：载具靠近玩家且在视野内时显示名字提示
/// </summary>
public class ActorVehicle : ActorParent<VehicleEntity>
{
    protected override void Update()
    {
        // Vehicles with no entity, or for which IsDontCanPlay is true, are skipped, so nothing is
        // added or removed for them.
        if (theEntity == null || theEntity.IsDontCanPlay()) return;
        MyselfEntity entity = OceanWorldManager.GetInstance().MyselfEntity;
        // Without the local player, or when CanShowTips is false, neither the add nor the remove
        // call runs, so a vehicle added earlier stays listed.
        if (entity == null || !CanShowTips(entity)) return;
        CreatureEntityManager manager = Core.TSingleton<CreatureEntityManager>.GetInstance();
        if (theEntity.IsNearMyselfPlayer() && theEntity.IsInView())
        {
            // The entry is keyed by both ModelName and UUID, and the remove call below passes the
            // same pair.
            manager.AddShowTimeVehicle(theEntity.ModelName, theEntity.UUID);
        }
        else
        {
            manager.RemoveShowTimeVehicle(theEntity.ModelName, theEntity.UUID);
        }
    }

    /// <summary>
    /// 与鱼的提示相同：玩家在这些动作状态或驾驶中、且没有变身时才显示提示
    /// </summary>
    public static bool CanShowTips(MyselfEntity entity)
    {
        string state = entity.CurrentMotionState;
        // Any state outside these six, for example Fly or Learning, gives false. A listed state
        // still gives false while IsFish is true.
        if (state != "FLOAT" && state != "RotateWatchTarget" && state != "OceanRelax" && state != "SWIMMING"
            && state != "AutoMoveToEntrance" && state != "Drive")
        {
            return false;
        }
        return !entity.IsFish;
    }
}
