using ExcelParser;

/// <summary>
/// One row of BotName_en.txt.
/// </summary>
public class BotName_enBean : IDataBean
{
}
