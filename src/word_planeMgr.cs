using System;
using ExcelParser;

/// <summary>
/// Loads word_plane.txt as word_planeBean rows and returns one by id.
/// </summary>
public class word_planeMgr : DataMgrBase<word_planeMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "word_plane.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(word_planeBean);
    }

    /// <summary>
    /// 根据id获取word_planeBean
    /// </summary>
    public word_planeBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (word_planeBean)bean;

        return null;
    }
}
