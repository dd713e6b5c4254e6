using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameBotAI.txt as OceanGameBotAIBean rows and returns one by id.
/// </summary>
public class OceanGameBotAIMgr : DataMgrBase<OceanGameBotAIMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameBotAI.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameBotAIBean);
    }

    /// <summary>
    /// 根据id获取OceanGameBotAIBean
    /// </summary>
    public OceanGameBotAIBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameBotAIBean)bean;

        return null;
    }
}
