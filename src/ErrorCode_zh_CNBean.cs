using ExcelParser;

/// <summary>
/// One row of ErrorCode_zh_CN.txt; the first column is the key.
/// </summary>
public class ErrorCode_zh_CNBean : IDataBean
{
    public int ID { get; set; }
    public string Content { get; set; }
}
