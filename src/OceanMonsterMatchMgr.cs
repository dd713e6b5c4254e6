using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterMatch.txt as OceanMonsterMatchBean rows and returns one by id.
/// </summary>
public class OceanMonsterMatchMgr : DataMgrBase<OceanMonsterMatchMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterMatch.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterMatchBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterMatchBean
    /// </summary>
    public OceanMonsterMatchBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterMatchBean)bean;

        return null;
    }
}
