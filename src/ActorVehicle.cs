/// <summary>
/// 场景中载具的行为组件，只保存载具实体
/// </summary>
public class ActorVehicle : ActorParent<VehicleEntity>
{
}
