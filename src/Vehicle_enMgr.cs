using System;
using ExcelParser;

/// <summary>
/// Loads Vehicle_en.txt as Vehicle_enBean rows and returns one by id.
/// </summary>
public class Vehicle_enMgr : DataMgrBase<Vehicle_enMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Vehicle_en.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Vehicle_enBean);
    }

    /// <summary>
    /// 根据id获取Vehicle_enBean
    /// </summary>
    public Vehicle_enBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Vehicle_enBean)bean;

        return null;
    }
}
