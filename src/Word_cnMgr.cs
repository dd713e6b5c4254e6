using System;
using ExcelParser;

/// <summary>
/// Loads Word_cn.txt as Word_cnBean rows and returns one by id.
/// </summary>
public class Word_cnMgr : DataMgrBase<Word_cnMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Word_cn.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Word_cnBean);
    }

    /// <summary>
    /// 根据id获取Word_cnBean
    /// </summary>
    public Word_cnBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Word_cnBean)bean;

        return null;
    }
}
