public class AssetSuffixUtils
{
    /// <summary>
    /// The extension text of a suffix, without the leading dot.
    /// </summary>
    public static string GetAssetSuffixString(AssetSuffixEnum suffix)
    {
        return suffix.ToString();
    }
}
