namespace ResourceLoader
{
    /// <summary>
    /// Mini-games downloaded as content modules of the "games" type.
    /// </summary>
    public enum GameType
    {
        Racing01,
        Racing02,
    }
}
