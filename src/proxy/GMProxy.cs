namespace proxy
{
    /// <summary>
    /// Holds the GM (debug command) slot; no caller sends through it yet.
    /// </summary>
    public class GMProxy : ProxyBase
    {
    }
}
