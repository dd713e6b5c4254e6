using ExcelParser;

/// <summary>
/// One row of FirstName_zh_CN.txt.
/// </summary>
public class FirstName_zh_CNBean : IDataBean
{
}
