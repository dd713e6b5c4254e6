using ExcelParser;

/// <summary>
/// One row of AudioFiles.txt; the first column is the key.
/// </summary>
public class AudioFilesBean : IDataBean
{
    public int ID { get; set; }
    public string AbName { get; set; }
    public string AudioName { get; set; }
}
