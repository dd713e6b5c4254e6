using ExcelParser;

/// <summary>
/// One row of ErrorCode_en.txt; the first column is the key.
/// </summary>
public class ErrorCode_enBean : IDataBean
{
    public int ID { get; set; }
    public string Content { get; set; }
}
