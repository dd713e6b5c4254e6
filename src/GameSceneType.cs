/// <summary>
/// Scene ids: ocean scenes are 10001–10005 and other modes start from 20101.
/// </summary>
public enum GameSceneType
{
    Ocean001 = 10001,
    Ocean002 = 10002,
    Ocean003 = 10003,
    Ocean004 = 10004,
    Ocean005 = 10005,
    Main = 20101,
    Battle = 20201,
    Race = 20301,
    Race2 = 20302,
    DeepSeaBoss = 20303,
    OceanLandBoss = 20304,
}
