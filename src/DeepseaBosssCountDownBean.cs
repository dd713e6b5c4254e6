using ExcelParser;

/// <summary>
/// One row of DeepseaBosssCountDown.txt.
/// </summary>
public class DeepseaBosssCountDownBean : IDataBean
{
}
