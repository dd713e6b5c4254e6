using System;
using ExcelParser;

/// <summary>
/// Loads ParentCenter.txt as ParentCenterBean rows and returns one by id.
/// </summary>
public class ParentCenterMgr : DataMgrBase<ParentCenterMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "ParentCenter.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(ParentCenterBean);
    }

    /// <summary>
    /// 根据id获取ParentCenterBean
    /// </summary>
    public ParentCenterBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ParentCenterBean)bean;

        return null;
    }
}
