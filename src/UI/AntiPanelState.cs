namespace UI
{
    /// <summary>
    /// Payload of AntiAddictionEventType.StateForAntiAddiction: the rest screen opened or closed,
    /// or a pop-up covers the screen.
    /// </summary>
    public enum AntiPanelState
    {
        Close,
        Open,
        POPUP,
    }
}
