using ExcelParser;

/// <summary>
/// One row of MatchList.txt.
/// </summary>
public class MatchListBean : IDataBean
{
}
