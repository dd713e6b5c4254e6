/*
 * Maps each CameraStates value to one state object, all built in the constructor, and moves a
 * camera controller between them. ChangeStatus exits whatever state the controller reports as
 * current and then enters the new one. Process runs the state that the controller currently names.
 * The controller's CurrentMotionState is the only record of the active state, because this class
 * stores none itself.
 */
using System.Collections.Generic;

/// <summary>
/// 海洋相机的状态机：按 CameraStates 切换镜头状态
/// </summary>
public class CameraFSMMotion
{
    /// <summary>
    /// There is one state object per camera state, so the object is reused each time its state is
    /// entered again.
    /// </summary>
    protected Dictionary<CameraStates, ICameraState> theFSM = new Dictionary<CameraStates, ICameraState>();

    public CameraFSMMotion()
    {
        theFSM.Add(CameraStates.EnterGame, new EnterGameForCamera());
        theFSM.Add(CameraStates.WatchMyselfEntity, new WatchMyselfForCamera());
        theFSM.Add(CameraStates.WatchAndRotateAroundMyself, new WatchAndRotateAroundMyselfForCamera());
        theFSM.Add(CameraStates.MoveToTargetFish, new MoveToTargetFishForCamera());
        theFSM.Add(CameraStates.WatchTargetLearningFish, new WatchLearningFishForCamera());
        theFSM.Add(CameraStates.Transform, new TransformForCamera());
        theFSM.Add(CameraStates.TransformToFishTransition, new TransformToFishTransitionForCamera());
        theFSM.Add(CameraStates.TransformToHumanTransition, new TransformToHumanTransitionForCamera());
        theFSM.Add(CameraStates.Drive, new DriveForCamera());
        theFSM.Add(CameraStates.DriveTransition, new DriveTransitionForCamera());
        theFSM.Add(CameraStates.DriveCancleTransition, new DriveCancleTransitionForCamera());
        theFSM.Add(CameraStates.GuideMoveToTargetTopic, new GuideMoveToTargetTopicForCamera());
        theFSM.Add(CameraStates.RotateWatchTarget, new RotateWatchTargetForCamera());
    }

    public void ChangeStatus(OceanCameraController cameraCtrl, CameraStates newState, params object[] args)
    {
        ICameraState state;
        // An unregistered target is logged with the stack trace, and the current state keeps
        // running without any Exit call.
        if (!theFSM.TryGetValue(newState, out state))
        {
            Core.LoggerHelper.Error("不存在当前相机状态：" + newState, true);
            return;
        }

        ICameraState curState;
        if (theFSM.TryGetValue(cameraCtrl.CurrentMotionState, out curState))
        {
            // Exit receives the args meant for the new state. Switching to the state already
            // active runs Exit and then Enter on the same object.
            curState.Exit(cameraCtrl, args);
        }

        // 每个状态的 Enter 自己写入 CurrentMotionState
        state.Enter(cameraCtrl, args);
    }

    public void Process(OceanCameraController cameraCtrl)
    {
        ICameraState state;
        // Nothing runs while CurrentMotionState names a state that is not registered here.
        if (theFSM.TryGetValue(cameraCtrl.CurrentMotionState, out state))
        {
            state.Process(cameraCtrl);
        }
    }
}
