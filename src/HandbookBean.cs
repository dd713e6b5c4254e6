using ExcelParser;

/// <summary>
/// One row of Handbook.txt.
/// </summary>
public class HandbookBean : IDataBean
{
}
