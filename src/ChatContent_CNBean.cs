using ExcelParser;

/// <summary>
/// One row of ChatContent_CN.txt; the first column is the key.
/// </summary>
public class ChatContent_CNBean : IDataBean
{
    public int ID { get; set; }
    public int TextID { get; set; }
    public int TextScene { get; set; }
    public int Unlock { get; set; }
    public string Content { get; set; }
}
