using ExcelParser;

/// <summary>
/// One row of Knowledge_fall.txt.
/// </summary>
public class Knowledge_fallBean : IDataBean
{
}
