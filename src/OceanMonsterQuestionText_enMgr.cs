using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterQuestionText_en.txt as OceanMonsterQuestionText_enBean rows and returns one by id.
/// </summary>
public class OceanMonsterQuestionText_enMgr : DataMgrBase<OceanMonsterQuestionText_enMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterQuestionText_en.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterQuestionText_enBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterQuestionText_enBean
    /// </summary>
    public OceanMonsterQuestionText_enBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterQuestionText_enBean)bean;

        return null;
    }
}
