namespace ResourceLoader
{
    /// <summary>
    /// Kind of asset; the name goes into bundle names, so members must not be renamed.
    /// </summary>
    public enum AssetType
    {
        Unknown,
        Audio,
        AudioFish,
        Config,
        Effect,
        Font,
        Icon,
        Model,
        UI,
        Shader,
        Scene,
    }
}
