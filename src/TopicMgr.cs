using System;
using ExcelParser;

/// <summary>
/// Loads Topic.txt as TopicBean rows and returns one by id.
/// </summary>
public class TopicMgr : DataMgrBase<TopicMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Topic.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TopicBean);
    }

    /// <summary>
    /// 根据id获取TopicBean
    /// </summary>
    public TopicBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TopicBean)bean;

        return null;
    }
}
