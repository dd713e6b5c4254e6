using ExcelParser;

/// <summary>
/// One row of BotName_zh_CN.txt.
/// </summary>
public class BotName_zh_CNBean : IDataBean
{
}
