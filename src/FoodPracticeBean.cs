using ExcelParser;

/// <summary>
/// One row of FoodPractice.txt.
/// </summary>
public class FoodPracticeBean : IDataBean
{
}
