using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterQuestionLevel.txt as OceanMonsterQuestionLevelBean rows and returns one by id.
/// </summary>
public class OceanMonsterQuestionLevelMgr : DataMgrBase<OceanMonsterQuestionLevelMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterQuestionLevel.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterQuestionLevelBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterQuestionLevelBean
    /// </summary>
    public OceanMonsterQuestionLevelBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterQuestionLevelBean)bean;

        return null;
    }
}
