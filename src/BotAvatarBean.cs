using ExcelParser;

/// <summary>
/// One row of BotAvatar.txt.
/// </summary>
public class BotAvatarBean : IDataBean
{
}
