using System;
using ExcelParser;

/// <summary>
/// Loads word_train.txt as word_trainBean rows and returns one by id.
/// </summary>
public class word_trainMgr : DataMgrBase<word_trainMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "word_train.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(word_trainBean);
    }

    /// <summary>
    /// 根据id获取word_trainBean
    /// </summary>
    public word_trainBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (word_trainBean)bean;

        return null;
    }
}
