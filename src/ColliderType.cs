/// <summary>
/// Serializable collider shape, box or sphere, for Unity-serialized fields.
/// </summary>
[System.Serializable]
public enum ColliderType
{
    Box,
    Sphere,
}
