using ExcelParser;

/// <summary>
/// One row of DeepseaBossBotAI.txt.
/// </summary>
public class DeepseaBossBotAIBean : IDataBean
{
}
