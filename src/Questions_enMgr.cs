using System;
using ExcelParser;

/// <summary>
/// Loads Questions_en.txt as Questions_enBean rows and returns one by id.
/// </summary>
public class Questions_enMgr : DataMgrBase<Questions_enMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Questions_en.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Questions_enBean);
    }

    /// <summary>
    /// 根据id获取Questions_enBean
    /// </summary>
    public Questions_enBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Questions_enBean)bean;

        return null;
    }
}
