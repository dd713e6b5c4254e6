using System;
using ExcelParser;

/// <summary>
/// Loads Word_balloon.txt as Word_balloonBean rows and returns one by id.
/// </summary>
public class Word_balloonMgr : DataMgrBase<Word_balloonMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Word_balloon.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Word_balloonBean);
    }

    /// <summary>
    /// 根据id获取Word_balloonBean
    /// </summary>
    public Word_balloonBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Word_balloonBean)bean;

        return null;
    }
}
