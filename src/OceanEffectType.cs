/// <summary>
/// Ocean effect kinds, general effect or bubble, with Effect as the default.
/// </summary>
public enum OceanEffectType
{
    Effect,
    Bubble,
}
