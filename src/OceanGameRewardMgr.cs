using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameReward.txt as OceanGameRewardBean rows and returns one by id.
/// </summary>
public class OceanGameRewardMgr : DataMgrBase<OceanGameRewardMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameReward.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameRewardBean);
    }

    /// <summary>
    /// 根据id获取OceanGameRewardBean
    /// </summary>
    public OceanGameRewardBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameRewardBean)bean;

        return null;
    }
}
