using ExcelParser;

/// <summary>
/// One row of Knowledgetype.txt.
/// </summary>
public class KnowledgetypeBean : IDataBean
{
}
