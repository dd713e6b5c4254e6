using ExcelParser;

/// <summary>
/// One row of Konwledge_Reword.txt.
/// </summary>
public class Konwledge_RewordBean : IDataBean
{
}
