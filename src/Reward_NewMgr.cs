using System;
using ExcelParser;

/// <summary>
/// Loads Reward_New.txt as Reward_NewBean rows and returns one by id.
/// </summary>
public class Reward_NewMgr : DataMgrBase<Reward_NewMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Reward_New.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Reward_NewBean);
    }

    /// <summary>
    /// 根据id获取Reward_NewBean
    /// </summary>
    public Reward_NewBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Reward_NewBean)bean;

        return null;
    }
}
