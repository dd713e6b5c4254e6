using System;
using ExcelParser;

/// <summary>
/// Loads TopicReward.txt as TopicRewardBean rows and returns one by id.
/// </summary>
public class TopicRewardMgr : DataMgrBase<TopicRewardMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "TopicReward.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TopicRewardBean);
    }

    /// <summary>
    /// 根据id获取TopicRewardBean
    /// </summary>
    public TopicRewardBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TopicRewardBean)bean;

        return null;
    }
}
