/*
 * Plain data holder with get/set properties and no logic. TitleAudio, ContentAudio and Picture1 to
 * Picture3 each sit beside a matching ABname property, and nothing here checks that both halves of
 * a pair are filled.
 */
using ExcelParser;

/// <summary>
/// One row of Knowledge_CN.txt; the first column is the key.
/// </summary>
public class Knowledge_CNBean : IDataBean
{
    public int ID { get; set; }
    public int Type { get; set; }
    public int SenceID { get; set; }
    public string KnowledgeTitle { get; set; }
    public string ListTitle { get; set; }
    public string Content { get; set; }
    public string TitleAudio { get; set; }
    public string TitleABname { get; set; }
    public string ContentAudio { get; set; }
    public string ContentABname { get; set; }
    public string Picture1 { get; set; }
    public string Picture1ABname { get; set; }
    public string Picture2 { get; set; }
    public string Picture2ABname { get; set; }
    public string Picture3 { get; set; }
    public string Picture3ABname { get; set; }
}
