using ExcelParser;

/// <summary>
/// One row of ErrorCode_zh_CN.txt.
/// </summary>
public class ErrorCode_zh_CNBean : IDataBean
{
}
