using System;
using ExcelParser;

/// <summary>
/// Loads Rubbish_CN.txt as Rubbish_CNBean rows and returns one by id.
/// </summary>
public class Rubbish_CNMgr : DataMgrBase<Rubbish_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Rubbish_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Rubbish_CNBean);
    }

    /// <summary>
    /// 根据id获取Rubbish_CNBean
    /// </summary>
    public Rubbish_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Rubbish_CNBean)bean;

        return null;
    }
}
