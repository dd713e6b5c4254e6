using System;
using ExcelParser;

/// <summary>
/// Loads OceanGame.txt as OceanGameBean rows and returns one by id.
/// </summary>
public class OceanGameMgr : DataMgrBase<OceanGameMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGame.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameBean);
    }

    /// <summary>
    /// 根据id获取OceanGameBean
    /// </summary>
    public OceanGameBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameBean)bean;

        return null;
    }
}
