using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterQuestionText_zh_CN.txt as OceanMonsterQuestionText_zh_CNBean rows and returns one by id.
/// </summary>
public class OceanMonsterQuestionText_zh_CNMgr : DataMgrBase<OceanMonsterQuestionText_zh_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterQuestionText_zh_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterQuestionText_zh_CNBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterQuestionText_zh_CNBean
    /// </summary>
    public OceanMonsterQuestionText_zh_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterQuestionText_zh_CNBean)bean;

        return null;
    }
}
