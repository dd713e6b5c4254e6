using System;
using ExcelParser;

/// <summary>
/// Loads Represent_EN.txt as Represent_ENBean rows and returns one by id.
/// </summary>
public class Represent_ENMgr : DataMgrBase<Represent_ENMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Represent_EN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Represent_ENBean);
    }

    /// <summary>
    /// 根据id获取Represent_ENBean
    /// </summary>
    public Represent_ENBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Represent_ENBean)bean;

        return null;
    }
}
