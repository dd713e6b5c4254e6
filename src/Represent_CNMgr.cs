using System;
using ExcelParser;

/// <summary>
/// Loads Represent_CN.txt as Represent_CNBean rows and returns one by id.
/// </summary>
public class Represent_CNMgr : DataMgrBase<Represent_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Represent_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Represent_CNBean);
    }

    /// <summary>
    /// 根据id获取Represent_CNBean
    /// </summary>
    public Represent_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Represent_CNBean)bean;

        return null;
    }
}
