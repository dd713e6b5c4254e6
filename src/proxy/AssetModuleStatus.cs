namespace proxy
{
    /// <summary>
    /// Download state of a content module as AssetModuleProxy reports it. The callers name the
    /// not-downloaded state in several ways; all of them are the same value.
    /// </summary>
    public enum AssetModuleStatus
    {
        Undownload,
        None = Undownload,
        UnSure = Undownload,
        NotDownload = Undownload,
        UnDownloaded = Undownload,
        DownLoading,
        Update,
        Finish,
    }
}
