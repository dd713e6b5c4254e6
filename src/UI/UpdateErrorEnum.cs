namespace UI
{
    /// <summary>
    /// Reason carried by the EventsType.UpdateLoadingError event that UpdatePanel shows.
    /// </summary>
    public enum UpdateErrorEnum
    {
        Network_Disconnect,
    }
}
