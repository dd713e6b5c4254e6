namespace Zip
{
    /// <summary>
    /// State of one UnZipManager task: a worker claims a None task by setting Running.
    /// </summary>
    public enum UnZipTaskState
    {
        None,
        Running,
        Finish,
    }
}
