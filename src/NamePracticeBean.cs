/*
 * Plain data holder with nine int Option values and fourteen int Qusetion values as get/set
 * properties, ID as the key, and no logic. The numbered values are separate members rather than an
 * array, so there is no index to loop over, and a different count needs properties added or
 * removed here.
 */
using ExcelParser;

/// <summary>
/// One row of NamePractice.txt; the first column is the key.
/// </summary>
public class NamePracticeBean : IDataBean
{
    public int ID { get; set; }
    public int Option1 { get; set; }
    public int Option2 { get; set; }
    public int Option3 { get; set; }
    public int Option4 { get; set; }
    public int Option5 { get; set; }
    public int Option6 { get; set; }
    public int Option7 { get; set; }
    public int Option8 { get; set; }
    public int Option9 { get; set; }
    public int Qusetion1 { get; set; }
    public int Qusetion2 { get; set; }
    public int Qusetion3 { get; set; }
    public int Qusetion4 { get; set; }
    public int Qusetion5 { get; set; }
    public int Qusetion6 { get; set; }
    public int Qusetion7 { get; set; }
    public int Qusetion8 { get; set; }
    public int Qusetion9 { get; set; }
    public int Qusetion10 { get; set; }
    public int Qusetion11 { get; set; }
    public int Qusetion12 { get; set; }
    public int Qusetion13 { get; set; }
    public int Qusetion14 { get; set; }
}
