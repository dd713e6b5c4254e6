/// <summary>
/// Asset file extensions, named so ToString gives the suffix without a dot.
/// </summary>
public enum AssetSuffixEnum
{
    prefab,
    jpg, 
    png,
    mp3,
    ogg,
    wav,
    mp4,
}
