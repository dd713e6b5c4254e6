using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterBotAI.txt as OceanMonsterBotAIBean rows and returns one by id.
/// </summary>
public class OceanMonsterBotAIMgr : DataMgrBase<OceanMonsterBotAIMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterBotAI.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterBotAIBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterBotAIBean
    /// </summary>
    public OceanMonsterBotAIBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterBotAIBean)bean;

        return null;
    }
}
