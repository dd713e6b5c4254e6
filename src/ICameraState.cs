/// <summary>
/// Camera state contract; Enter, Process and Exit each take the controller and untyped extra
/// arguments.
/// </summary>
public interface ICameraState
{
    void Enter(OceanCameraController cameraCtrl, params object[] args);
    void Process(OceanCameraController cameraCtrl, params object[] args);
    void Exit(OceanCameraController cameraCtrl, params object[] args);
}
