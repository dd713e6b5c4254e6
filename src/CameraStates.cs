/// <summary>
/// Camera states with None as the zero default; several modes come with a separate Transition state
/// used when switching.
/// </summary>
public enum CameraStates
{
    None,
    EnterGame,
    WatchMyselfEntity,
    WatchAndRotateAroundMyself,
    MoveToTargetFish,
    WatchTargetLearningFish,
    Transform,
    TransformToFishTransition,
    TransformToHumanTransition,
    Drive,
    DriveTransition,
    DriveCancleTransition,
    GuideMoveToTargetTopic,
    RotateWatchTarget
}
