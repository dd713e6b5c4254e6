/// <summary>
/// Zip task progress: None before it starts, then Running, then Finish.
/// </summary>
public enum ZipTaskState
{
    None,
    Running,
    Finish,
}
