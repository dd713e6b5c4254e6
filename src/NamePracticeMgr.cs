using System;
using ExcelParser;

/// <summary>
/// Loads NamePractice.txt as NamePracticeBean rows and returns one by id.
/// </summary>
public class NamePracticeMgr : DataMgrBase<NamePracticeMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "NamePractice.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(NamePracticeBean);
    }

    /// <summary>
    /// 根据id获取NamePracticeBean
    /// </summary>
    public NamePracticeBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (NamePracticeBean)bean;

        return null;
    }
}
