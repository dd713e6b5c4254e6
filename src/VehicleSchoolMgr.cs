using System;
using ExcelParser;

/// <summary>
/// Loads VehicleSchool.txt as VehicleSchoolBean rows and returns one by id.
/// </summary>
public class VehicleSchoolMgr : DataMgrBase<VehicleSchoolMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "VehicleSchool.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(VehicleSchoolBean);
    }

    /// <summary>
    /// 根据id获取VehicleSchoolBean
    /// </summary>
    public VehicleSchoolBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (VehicleSchoolBean)bean;

        return null;
    }
}
