using ExcelParser;

/// <summary>
/// One row of OceanCreatureArea.txt; the first column is the key.
/// </summary>
public class OceanCreatureAreaBean : IDataBean
{
    public int ID { get; set; }
    public string AreaImage { get; set; }
    public string AreaImageAbname { get; set; }
}
