namespace ResourceLoader
{
    /// <summary>
    /// Maps of the ocean world; the values are the map ids 1 to 5 of the tables.
    /// </summary>
    public enum MapType
    {
        Unknown,
        Tropic01,
        Tropic02,
        DeepOcean01,
        Island01,
        FrigidZone01,
    }
}
