using System;
using ExcelParser;

/// <summary>
/// Loads OceanMonsterAnswerScore.txt as OceanMonsterAnswerScoreBean rows and returns one by id.
/// </summary>
public class OceanMonsterAnswerScoreMgr : DataMgrBase<OceanMonsterAnswerScoreMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanMonsterAnswerScore.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanMonsterAnswerScoreBean);
    }

    /// <summary>
    /// 根据id获取OceanMonsterAnswerScoreBean
    /// </summary>
    public OceanMonsterAnswerScoreBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanMonsterAnswerScoreBean)bean;

        return null;
    }
}
