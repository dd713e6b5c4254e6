using ExcelParser;

/// <summary>
/// One row of LastName_en.txt.
/// </summary>
public class LastName_enBean : IDataBean
{
}
