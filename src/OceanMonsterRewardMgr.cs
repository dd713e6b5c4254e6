using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterReward.txt as OceanMonsterRewardBean rows and returns one by id.
/// </summary>
public class OceanMonsterRewardMgr : DataMgrBase<OceanMonsterRewardMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterReward.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterRewardBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterRewardBean
    /// </summary>
    public OceanMonsterRewardBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterRewardBean)bean;

        return null;
    }
}
