using ExcelParser;

/// <summary>
/// One row of FirstName_en.txt.
/// </summary>
public class FirstName_enBean : IDataBean
{
}
