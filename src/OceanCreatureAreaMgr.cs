using System;
using ExcelParser;

/// <summary>
/// Loads OceanCreatureArea.txt as OceanCreatureAreaBean rows and returns one by id.
/// </summary>
public class OceanCreatureAreaMgr : DataMgrBase<OceanCreatureAreaMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanCreatureArea.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanCreatureAreaBean);
    }

    /// <summary>
    /// 根据id获取OceanCreatureAreaBean
    /// </summary>
    public OceanCreatureAreaBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanCreatureAreaBean)bean;

        return null;
    }
}
