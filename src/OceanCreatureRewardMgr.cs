using System;
using ExcelParser;

/// <summary>
/// Loads OceanCreatureReward.txt as OceanCreatureRewardBean rows and returns one by id.
/// </summary>
public class OceanCreatureRewardMgr : DataMgrBase<OceanCreatureRewardMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanCreatureReward.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanCreatureRewardBean);
    }

    /// <summary>
    /// 根据id获取OceanCreatureRewardBean
    /// </summary>
    public OceanCreatureRewardBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanCreatureRewardBean)bean;

        return null;
    }
}
