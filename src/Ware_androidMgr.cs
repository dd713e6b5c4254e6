using System;
using ExcelParser;

/// <summary>
/// Loads Ware_android.txt as Ware_androidBean rows and returns one by id.
/// </summary>
public class Ware_androidMgr : DataMgrBase<Ware_androidMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Ware_android.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Ware_androidBean);
    }

    /// <summary>
    /// 根据id获取Ware_androidBean
    /// </summary>
    public Ware_androidBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Ware_androidBean)bean;

        return null;
    }
}
