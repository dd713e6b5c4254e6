using System;
using ExcelParser;

/// <summary>
/// Loads Trail_New.txt as Trail_NewBean rows and returns one by id.
/// </summary>
public class Trail_NewMgr : DataMgrBase<Trail_NewMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Trail_New.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Trail_NewBean);
    }

    /// <summary>
    /// 根据id获取Trail_NewBean
    /// </summary>
    public Trail_NewBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Trail_NewBean)bean;

        return null;
    }
}
