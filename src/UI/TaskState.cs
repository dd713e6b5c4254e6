namespace UI
{
    /// <summary>
    /// State of one daily task, as the server sends it.
    /// </summary>
    public enum TaskState
    {
        Underway,
        Complete,
        ReceivedAward,
    }
}
