using System;
using ExcelParser;

/// <summary>
/// Loads RubbishBox.txt as RubbishBoxBean rows and returns one by id.
/// </summary>
public class RubbishBoxMgr : DataMgrBase<RubbishBoxMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "RubbishBox.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(RubbishBoxBean);
    }

    /// <summary>
    /// 根据id获取RubbishBoxBean
    /// </summary>
    public RubbishBoxBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (RubbishBoxBean)bean;

        return null;
    }
}
