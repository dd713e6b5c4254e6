#region Header
/**
 * 名称：海底事件类型
 
 * 描述：用于Ocean开发

 */
#endregion

public class OceanEventsType {

	// 相机状态
    public const string ChangeCameraState = "ChangeCameraState";
	// 玩家状态
    public const string PlayerChangeState = "PlayerChangeState";
    // 玩家mp变化
    public const string ChangePlayerMp = "ChangePlayerMp";
    // 玩家mp恢复
    public const string RecoverPlayerMp = "RecoverPlayerMp";
    // 玩家mp减少
    public const string ReducePlayerMp = "ReducePlayerMp";
    // 租车信息变化
    public const string RentDriveTimeChange = "RentDriveTimeChange";
    /// <summary>
    /// The value matches the field name, like most constants here, so code that subscribes or
    /// raises by the literal string "PlayerRentVehicleOver" reaches the same event as code using
    /// this field.
    /// </summary>
    public const string PlayerRentVehicleOver = "PlayerRentVehicleOver";
    // 玩家星星变化
    public const string RefreshPlayerStar = "RefreshPlayerStar";
    // 取消变身
    public const string CancleTransform = "CancleTransform";

    // 其他玩家相关
    public const string OtherPlayerEnterView = "OtherPlayerEnterView";
    /// <summary>
    /// The enter and leave constants form a pair with distinct values, so one name can be
    /// subscribed without the other.
    /// </summary>
    public const string OtherPlayerLeaveView = "OtherPlayerLeaveView";
    /// <summary>
    /// The move and stop constants are likewise separate keys with distinct values.
    /// </summary>
    public const string OtherPlayerNeedMove = "OtherPlayerNeedMove";
    public const string OtherPlayerNeedStop = "OtherPlayerNeedStop";
    public const string OtherPlayerJump2Pos = "OtherPlayerJump2Pos";
    public const string OtherPlayerChangeToFish = "OtherPlayerChangeToFish";
    public const string OtherPlayerChangeToOrign = "OtherPlayerChangeToOrign";
    public const string OtherPlayerChangeCloth = "OtherPlayerChangeCloth";
    public const string OtherPlayerChangeToDriveUp = "OtherPlayerChangeToDriveUp";
    public const string OtherPlayerChangeToDriveDown = "OtherPlayerChangeToDriveDown";

    // 引导相关
    public const string PlayerAutoMove = "PlayerAutoMove";
    /// <summary>
    /// PlayerMoveEntranceFinish further down is a separate string, so the move to the entrance and
    /// its finish are distinct keys.
    /// </summary>
    public const string PlayerAutoMove2Entrance = "PlayerAutoMove2Entrance";
    public const string PlayerJumpToTopic = "PlayerJumpToTopic";
    public const string PlayerReadTopic = "PlayerReadTopic";
    /// <summary>
    /// The enter and exit look-fish constants are another pair of distinct keys.
    /// </summary>
    public const string PlayerEnterLookFish = "PlayerEnterLookFish";
    public const string PlayerExitLookFish = "PlayerExitLookFish";
    public const string PlayerAutoMoveToGarbage = "PlayerAutoMoveToGarbage";
    public const string PlayerAutoMoveToVehicle = "PlayerAutoMoveToVehicle";
    public const string PlayerAutoMoveToKnowledge = "PlayerAutoMoveToKnowledge";
    public const string CollectGarbage = "CollectGarbage";
    public const string FinishLoadFish = "FinishLoadFish";
    public const string PlayerMoveEntranceFinish = "PlayerMoveEntranceFinish";
    /// <summary>
    /// From here to the end, each value begins with "OceanEventsType." and so differs from its
    /// field name, unlike the constants above, where value and name match; code matching by string
    /// must use the full value.
    /// </summary>
    public const string FinishSkyAround = "OceanEventsType.FinishSkyAround";
    public const string StartSkyAround = "OceanEventsType.StartSkyAround";
    public const string OtherPlayerChangeSex = "OceanEventsType.OtherPlayerChangeSex";
    public const string OtherPlayerChangeName = "OceanEventsType.OtherPlayerChangeName";
}
