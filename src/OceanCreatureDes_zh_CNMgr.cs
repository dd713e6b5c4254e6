using System;
using ExcelParser;

/// <summary>
/// Loads OceanCreatureDes_zh_CN.txt as OceanCreatureDes_zh_CNBean rows and returns one by id.
/// </summary>
public class OceanCreatureDes_zh_CNMgr : DataMgrBase<OceanCreatureDes_zh_CNMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanCreatureDes_zh_CN.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanCreatureDes_zh_CNBean);
    }

    /// <summary>
    /// 根据id获取OceanCreatureDes_zh_CNBean
    /// </summary>
    public OceanCreatureDes_zh_CNBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanCreatureDes_zh_CNBean)bean;

        return null;
    }
}
