using System;
using ExcelParser;

/// <summary>
/// Loads word_ball.txt as word_ballBean rows and returns one by id.
/// </summary>
public class word_ballMgr : DataMgrBase<word_ballMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "word_ball.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(word_ballBean);
    }

    /// <summary>
    /// 根据id获取word_ballBean
    /// </summary>
    public word_ballBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (word_ballBean)bean;

        return null;
    }
}
