using ExcelParser;

/// <summary>
/// One row of CommonVoice_EN.txt; the first column is the key.
/// </summary>
public class CommonVoice_ENBean : IDataBean
{
    public int ID { get; set; }
    public string AbName { get; set; }
    public string Voice { get; set; }
}
