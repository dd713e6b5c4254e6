using ExcelParser;

/// <summary>
/// One row of LastName_zh_CN.txt.
/// </summary>
public class LastName_zh_CNBean : IDataBean
{
}
