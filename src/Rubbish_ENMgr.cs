using System;
using ExcelParser;

/// <summary>
/// Loads Rubbish_EN.txt as Rubbish_ENBean rows and returns one by id.
/// </summary>
public class Rubbish_ENMgr : DataMgrBase<Rubbish_ENMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "Rubbish_EN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(Rubbish_ENBean);
    }

    /// <summary>
    /// 根据id获取Rubbish_ENBean
    /// </summary>
    public Rubbish_ENBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Rubbish_ENBean)bean;

        return null;
    }
}
