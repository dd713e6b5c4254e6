/// <summary>
/// ExcelConfig excel 配置文件
/// </summary>
public class ExcelConfig
{
    public static string GetPath(bool laucher)
    {
        string prePath = "file://" + AppConst.persistentDataPath + "OceanGame/";
        if (laucher)
        {
            prePath = AppConst.streamingAssetsPath + "OceanGame/";
        }
        prePath += "CopyFiles/DataConfig/";
        return prePath;
    }

    public static string GetAssetBundleName()
    {
        return "maps_tropic01_config_dataconfig";
    }
}
