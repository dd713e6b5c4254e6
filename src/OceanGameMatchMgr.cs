using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameMatch.txt as OceanGameMatchBean rows and returns one by id.
/// </summary>
public class OceanGameMatchMgr : DataMgrBase<OceanGameMatchMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameMatch.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameMatchBean);
    }

    /// <summary>
    /// 根据id获取OceanGameMatchBean
    /// </summary>
    public OceanGameMatchBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameMatchBean)bean;

        return null;
    }
}
