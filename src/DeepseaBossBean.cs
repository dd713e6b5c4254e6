using ExcelParser;

/// <summary>
/// One row of DeepseaBoss.txt.
/// </summary>
public class DeepseaBossBean : IDataBean
{
}
