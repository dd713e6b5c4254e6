using System;
using ExcelParser;

/// <summary>
/// Loads StaticSchool.txt as StaticSchoolBean rows and returns one by id.
/// </summary>
public class StaticSchoolMgr : DataMgrBase<StaticSchoolMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "StaticSchool.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(StaticSchoolBean);
    }

    /// <summary>
    /// 根据id获取StaticSchoolBean
    /// </summary>
    public StaticSchoolBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (StaticSchoolBean)bean;

        return null;
    }
}
