using System;
using ExcelParser;

/// <summary>
/// Loads TopiceName_zh_CN.txt as TopiceName_zh_CNBean rows and returns one by id.
/// </summary>
public class TopiceName_zh_CNMgr : DataMgrBase<TopiceName_zh_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "TopiceName_zh_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TopiceName_zh_CNBean);
    }

    /// <summary>
    /// 根据id获取TopiceName_zh_CNBean
    /// </summary>
    public TopiceName_zh_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TopiceName_zh_CNBean)bean;

        return null;
    }
}
