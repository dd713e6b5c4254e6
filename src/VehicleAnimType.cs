/// <summary>
/// Vehicle animation kinds, with None as the zero default.
/// </summary>
public enum VehicleAnimType
{
    None,
    TurnLeft,
    TurnRight,
    Swimming,
    Idle,
    Forward,
    BackSpeed,
    RunBackSpeed,
}
