using System;
using ExcelParser;

/// <summary>
/// Loads Ware.txt as WareBean rows and returns one by id.
/// </summary>
public class WareMgr : DataMgrBase<WareMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Ware.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(WareBean);
    }

    /// <summary>
    /// 根据id获取WareBean
    /// </summary>
    public WareBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (WareBean)bean;

        return null;
    }
}
