using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameRush.txt as OceanGameRushBean rows and returns one by id.
/// </summary>
public class OceanGameRushMgr : DataMgrBase<OceanGameRushMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameRush.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameRushBean);
    }

    /// <summary>
    /// 根据id获取OceanGameRushBean
    /// </summary>
    public OceanGameRushBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameRushBean)bean;

        return null;
    }
}
