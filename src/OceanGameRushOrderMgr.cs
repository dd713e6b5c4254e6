using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameRushOrder.txt as OceanGameRushOrderBean rows and returns one by id.
/// </summary>
public class OceanGameRushOrderMgr : DataMgrBase<OceanGameRushOrderMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameRushOrder.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameRushOrderBean);
    }

    /// <summary>
    /// 根据id获取OceanGameRushOrderBean
    /// </summary>
    public OceanGameRushOrderBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameRushOrderBean)bean;

        return null;
    }
}
