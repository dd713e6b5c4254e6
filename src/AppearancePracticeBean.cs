using ExcelParser;

/// <summary>
/// One row of AppearancePractice.txt.
/// </summary>
public class AppearancePracticeBean : IDataBean
{
}
