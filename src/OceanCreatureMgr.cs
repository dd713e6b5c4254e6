using System;
using ExcelParser;

/// <summary>
/// Loads OceanCreature.txt as OceanCreatureBean rows and returns one by id.
/// </summary>
public class OceanCreatureMgr : DataMgrBase<OceanCreatureMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanCreature.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanCreatureBean);
    }

    /// <summary>
    /// 根据id获取OceanCreatureBean
    /// </summary>
    public OceanCreatureBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanCreatureBean)bean;

        return null;
    }
}
