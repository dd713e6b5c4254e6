using ExcelParser;

/// <summary>
/// One row of activity_h5.txt.
/// </summary>
public class activity_h5Bean : IDataBean
{
}
