/// <summary>
/// Top-level game states, with None as the zero default.
/// </summary>
public enum GameState
{
    None,
    Transition,
    Login,
    OceanGame,
    Battle,
    Race,
    DeepSeaBoss,
    OceanLandBoss,
}
