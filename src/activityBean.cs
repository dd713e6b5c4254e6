using ExcelParser;

/// <summary>
/// One row of activity.txt.
/// </summary>
public class activityBean : IDataBean
{
}
