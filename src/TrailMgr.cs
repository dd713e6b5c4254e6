using System;
using ExcelParser;

/// <summary>
/// Loads Trail.txt as TrailBean rows and returns one by id.
/// </summary>
public class TrailMgr : DataMgrBase<TrailMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Trail.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(TrailBean);
    }

    /// <summary>
    /// 根据id获取TrailBean
    /// </summary>
    public TrailBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (TrailBean)bean;

        return null;
    }
}
