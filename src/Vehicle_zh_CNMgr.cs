using System;
using ExcelParser;

/// <summary>
/// Loads Vehicle_zh_CN.txt as Vehicle_zh_CNBean rows and returns one by id.
/// </summary>
public class Vehicle_zh_CNMgr : DataMgrBase<Vehicle_zh_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Vehicle_zh_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Vehicle_zh_CNBean);
    }

    /// <summary>
    /// 根据id获取Vehicle_zh_CNBean
    /// </summary>
    public Vehicle_zh_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Vehicle_zh_CNBean)bean;

        return null;
    }
}
