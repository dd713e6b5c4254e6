using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterTime.txt as OceanMonsterTimeBean rows and returns one by id.
/// </summary>
public class OceanMonsterTimeMgr : DataMgrBase<OceanMonsterTimeMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterTime.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterTimeBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterTimeBean
    /// </summary>
    public OceanMonsterTimeBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterTimeBean)bean;

        return null;
    }
}
