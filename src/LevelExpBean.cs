using ExcelParser;

/// <summary>
/// One row of LevelExp.txt; the first column is the key.
/// </summary>
public class LevelExpBean : IDataBean
{
    public int ID { get; set; }
    public uint Exp { get; set; }
}
