/// <summary>
/// 角色动作状态的名字，与 EntityFSMMotion 中注册的状态名一致
/// </summary>
public static class AnimatorParameter
{
    /// <summary>
    /// These are plain strings compared with CurrentMotionState. ActorVehicle.CanShowTips writes
    /// some of them as literals, so renaming a value here does not change those checks.
    /// </summary>
    public const string FLOAT = "FLOAT";
    public const string SWIMMING = "SWIMMING";
    public const string OceanRelax = "OceanRelax";
    public const string Fly = "Fly";
    public const string Drive = "Drive";
    public const string Transform = "Transform";
    public const string Learning = "Learning";
    public const string Accompany = "Accompany";
    public const string CrashAriWall = "CrashAriWall";
    public const string HuntingAuto = "HuntingAuto";
    public const string HuntingRelease = "HuntingRelease";
    public const string StateGuideIdle = "StateGuideIdle";
    public const string RotateWatchTarget = "RotateWatchTarget";
    /// <summary>
    /// Each Transition name sits beside a state listed above: Transform and Drive, their cancels,
    /// and Learning.
    /// </summary>
    public const string TransitionForTransform = "TransitionForTransform";
    public const string TransitionForDrive = "TransitionForDrive";
    public const string TransitionForLearn = "TransitionForLearn";
    public const string TransitionForCancelTransform = "TransitionForCancelTransform";
    public const string TransitionForCancelDrive = "TransitionForCancelDrive";
}
