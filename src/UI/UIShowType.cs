namespace UI
{
    /// <summary>
    /// Normal screens are shown and hidden on their own; ReverseSwitch screens are stacked so that
    /// going back shows the previous one.
    /// </summary>
    public enum UIShowType
    {
        Normal,
        ReverseSwitch,
    }
}
