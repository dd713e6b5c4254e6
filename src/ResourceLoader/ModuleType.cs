namespace ResourceLoader
{
    /// <summary>
    /// Kind of downloadable content module; the lower-cased name is the module folder on the
    /// resource server and in DeployData.
    /// </summary>
    public enum ModuleType
    {
        Maps,
        Games,
        Topics,
    }
}
