using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameConfig.txt as OceanGameConfigBean rows and returns one by id.
/// </summary>
public class OceanGameConfigMgr : DataMgrBase<OceanGameConfigMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameConfig.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameConfigBean);
    }

    /// <summary>
    /// 根据id获取OceanGameConfigBean
    /// </summary>
    public OceanGameConfigBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameConfigBean)bean;

        return null;
    }
}
