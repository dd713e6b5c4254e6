/// <summary>
/// 海底地形管理
/// </summary>
public class TerrainManager
{
}
