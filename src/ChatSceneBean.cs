using ExcelParser;

/// <summary>
/// One row of ChatScene.txt.
/// </summary>
public class ChatSceneBean : IDataBean
{
}
