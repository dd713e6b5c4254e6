using ExcelParser;

/// <summary>
/// One row of HandbookGlobal.txt; the first column is the key.
/// </summary>
public class HandbookGlobalBean : IDataBean
{
    public int ID { get; set; }
    public float TargetValue { get; set; }
}
