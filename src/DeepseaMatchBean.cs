using ExcelParser;

/// <summary>
/// One row of DeepseaMatch.txt.
/// </summary>
public class DeepseaMatchBean : IDataBean
{
}
