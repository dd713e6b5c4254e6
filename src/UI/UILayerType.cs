namespace UI
{
    /// <summary>
    /// Layer root a screen is shown under; a higher value lies above. Layers above Popup (200)
    /// are never announced as the top screen.
    /// </summary>
    public enum UILayerType
    {
        Normal = 0,
        Top = 100,
        Popup = 200,
        Guide = 300,
        Loading = 400,
    }
}
