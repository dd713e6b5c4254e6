using ExcelParser;

/// <summary>
/// One row of Advertising.txt.
/// </summary>
public class AdvertisingBean : IDataBean
{
}
