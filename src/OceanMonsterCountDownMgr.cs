using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterCountDown.txt as OceanMonsterCountDownBean rows and returns one by id.
/// </summary>
public class OceanMonsterCountDownMgr : DataMgrBase<OceanMonsterCountDownMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterCountDown.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterCountDownBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterCountDownBean
    /// </summary>
    public OceanMonsterCountDownBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterCountDownBean)bean;

        return null;
    }
}
