using ExcelParser;

/// <summary>
/// One row of Englishtopic.txt; the first column is the key.
/// </summary>
public class EnglishtopicBean : IDataBean
{
    public int ID { get; set; }
    public int TopicID { get; set; }
    public string EnText { get; set; }
    public string EnPicture { get; set; }
    public string Picture_Abname { get; set; }
    public string EnVoice { get; set; }
    public string Voice_Abname { get; set; }
    public int WordID1 { get; set; }
    public int WordID2 { get; set; }
}
