using ExcelParser;

/// <summary>
/// One row of Animal_puzzle.txt; the first column is the key.
/// </summary>
public class Animal_puzzleBean : IDataBean
{
    public int ID { get; set; }
    public int Animal1 { get; set; }
    public int Animal2 { get; set; }
    public int Animal3 { get; set; }
}
