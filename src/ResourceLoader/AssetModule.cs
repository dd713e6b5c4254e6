namespace ResourceLoader
{
    /// <summary>
    /// Resource module an asset belongs to; the values follow the AssetModule column of the tables.
    /// </summary>
    public enum AssetModule
    {
        Unknown,
        Base,
    }
}
