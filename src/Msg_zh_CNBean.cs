using ExcelParser;

/// <summary>
/// One row of Msg_zh_CN.txt; the first column is the key.
/// </summary>
public class Msg_zh_CNBean : IDataBean
{
    public int ID { get; set; }
    public string Msg { get; set; }
}
