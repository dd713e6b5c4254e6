using ExcelParser;

/// <summary>
/// One row of Animal_pair.txt; the first column is the key.
/// </summary>
public class Animal_pairBean : IDataBean
{
    public int ID { get; set; }
    public int Animal1 { get; set; }
    public int Animal2 { get; set; }
    public int Animal3 { get; set; }
}
