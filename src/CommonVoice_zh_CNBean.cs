using ExcelParser;

/// <summary>
/// One row of CommonVoice_zh_CN.txt; the first column is the key.
/// </summary>
public class CommonVoice_zh_CNBean : IDataBean
{
    public int ID { get; set; }
    public string AbName { get; set; }
    public string Voice { get; set; }
}
