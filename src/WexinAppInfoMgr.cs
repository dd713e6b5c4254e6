using System;
using ExcelParser;

/// <summary>
/// Loads WexinAppInfo.txt as WexinAppInfoBean rows and returns one by id.
/// </summary>
public class WexinAppInfoMgr : DataMgrBase<WexinAppInfoMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "WexinAppInfo.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(WexinAppInfoBean);
    }

    /// <summary>
    /// 根据id获取WexinAppInfoBean
    /// </summary>
    public WexinAppInfoBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (WexinAppInfoBean)bean;

        return null;
    }
}
