using ExcelParser;

/// <summary>
/// One row of FishSchool.txt; the first column is the key.
/// </summary>
public class FishSchoolBean : IDataBean
{
    public int ID { get; set; }
    public int MapID { get; set; }
    public int CreatureID { get; set; }
    public string RouteID { get; set; }
}
