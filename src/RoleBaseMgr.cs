using System;
using ExcelParser;

/// <summary>
/// Loads RoleBase.txt as RoleBaseBean rows and returns one by id.
/// </summary>
public class RoleBaseMgr : DataMgrBase<RoleBaseMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "RoleBase.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(RoleBaseBean);
    }

    /// <summary>
    /// 根据id获取RoleBaseBean
    /// </summary>
    public RoleBaseBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (RoleBaseBean)bean;

        return null;
    }
}
