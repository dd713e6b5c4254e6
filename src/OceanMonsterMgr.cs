using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonster.txt as OceanMonsterBean rows and returns one by id.
/// </summary>
public class OceanMonsterMgr : DataMgrBase<OceanMonsterMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonster.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterBean
    /// </summary>
    public OceanMonsterBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterBean)bean;

        return null;
    }
}
