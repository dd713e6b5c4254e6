using System;
using ExcelParser;

/// <summary>
/// Loads TopiceName_en.txt as TopiceName_enBean rows and returns one by id.
/// </summary>
public class TopiceName_enMgr : DataMgrBase<TopiceName_enMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "TopiceName_en.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TopiceName_enBean);
    }

    /// <summary>
    /// 根据id获取TopiceName_enBean
    /// </summary>
    public TopiceName_enBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TopiceName_enBean)bean;

        return null;
    }
}
