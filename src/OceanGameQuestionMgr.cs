using System;
using ExcelParser;

/// <summary>
/// Loads OceanGameQuestion.txt as OceanGameQuestionBean rows and returns one by id.
/// </summary>
public class OceanGameQuestionMgr : DataMgrBase<OceanGameQuestionMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanGameQuestion.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanGameQuestionBean);
    }

    /// <summary>
    /// 根据id获取OceanGameQuestionBean
    /// </summary>
    public OceanGameQuestionBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanGameQuestionBean)bean;

        return null;
    }
}
