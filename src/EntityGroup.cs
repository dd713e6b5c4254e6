/// <summary>
/// Entity group names as string constants, so every caller uses the same spelling.
/// </summary>
public static class EntityGroup
{
    public const string Camera = "Camera";
    public const string Boss = "Boss";
    public const string PaoTai = "PaoTai";
    public const string Actor = "Actor";
    public const string Bullet = "Bullet";
    public const string Particle = "Particle";
}
