using ExcelParser;

/// <summary>
/// One row of Msg_en.txt; the first column is the key.
/// </summary>
public class Msg_enBean : IDataBean
{
    public int ID { get; set; }
    public string Msg { get; set; }
}
