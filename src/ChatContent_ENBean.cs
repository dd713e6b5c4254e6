using ExcelParser;

/// <summary>
/// One row of ChatContent_EN.txt.
/// </summary>
public class ChatContent_ENBean : IDataBean
{
}
