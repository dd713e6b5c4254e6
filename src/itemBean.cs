using ExcelParser;

/// <summary>
/// One row of item.txt.
/// </summary>
public class itemBean : IDataBean
{
}
