using System;
using ExcelParser;

/// <summary>
/// Loads VehicleBase.txt as VehicleBaseBean rows and returns one by id.
/// </summary>
public class VehicleBaseMgr : DataMgrBase<VehicleBaseMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "VehicleBase.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(VehicleBaseBean);
    }

    /// <summary>
    /// 根据id获取VehicleBaseBean
    /// </summary>
    public VehicleBaseBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (VehicleBaseBean)bean;

        return null;
    }
}
