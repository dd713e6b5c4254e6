using System;
using ExcelParser;

/// <summary>
/// Loads Word_WhacAMole.txt as Word_WhacAMoleBean rows and returns one by id.
/// </summary>
public class Word_WhacAMoleMgr : DataMgrBase<Word_WhacAMoleMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Word_WhacAMole.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Word_WhacAMoleBean);
    }

    /// <summary>
    /// 根据id获取Word_WhacAMoleBean
    /// </summary>
    public Word_WhacAMoleBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Word_WhacAMoleBean)bean;

        return null;
    }
}
