using ExcelParser;

/// <summary>
/// One row of Globalconfig.txt; the first column is the key.
/// </summary>
public class GlobalconfigBean : IDataBean
{
    public int ID { get; set; }
    public int Value1 { get; set; }
}
