using System;
using ExcelParser;

/// <summary>
/// Loads shop.txt as shopBean rows and returns one by id.
/// </summary>
public class shopMgr : DataMgrBase<shopMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "shop.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(shopBean);
    }

    /// <summary>
    /// 根据id获取shopBean
    /// </summary>
    public shopBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (shopBean)bean;

        return null;
    }
}
