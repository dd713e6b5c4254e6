using ExcelParser;

/// <summary>
/// One row of ErrorCode_en.txt.
/// </summary>
public class ErrorCode_enBean : IDataBean
{
}
