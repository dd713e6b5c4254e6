using ExcelParser;

/// <summary>
/// One row of DeepseaBossAnswerScore.txt.
/// </summary>
public class DeepseaBossAnswerScoreBean : IDataBean
{
}
