using ExcelParser;

/// <summary>
/// One row of Guide.txt.
/// </summary>
public class GuideBean : IDataBean
{
}
