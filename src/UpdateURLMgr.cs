using System;
using ExcelParser;

/// <summary>
/// Loads UpdateURL.txt as UpdateURLBean rows and returns one by id.
/// </summary>
public class UpdateURLMgr : DataMgrBase<UpdateURLMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "UpdateURL.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(UpdateURLBean);
    }

    /// <summary>
    /// 根据id获取UpdateURLBean
    /// </summary>
    public UpdateURLBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (UpdateURLBean)bean;

        return null;
    }
}
