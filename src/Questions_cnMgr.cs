using System;
using ExcelParser;

/// <summary>
/// Loads Questions_cn.txt as Questions_cnBean rows and returns one by id.
/// </summary>
public class Questions_cnMgr : DataMgrBase<Questions_cnMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Questions_cn.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Questions_cnBean);
    }

    /// <summary>
    /// 根据id获取Questions_cnBean
    /// </summary>
    public Questions_cnBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Questions_cnBean)bean;

        return null;
    }
}
