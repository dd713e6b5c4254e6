using ExcelParser;

/// <summary>
/// One row of gift_package.txt.
/// </summary>
public class gift_packageBean : IDataBean
{
}
