/// <summary>
/// Data loader contract that takes a path prefix and a callback with a string and a bool.
/// </summary>
public interface IDataMgrBase
{
    void LoadDataFile(string prepath, System.Action<string, bool> callback);
}
