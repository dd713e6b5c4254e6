using System;
using ExcelParser;

/// <summary>
/// Loads OceanCreatureDes_en.txt as OceanCreatureDes_enBean rows and returns one by id.
/// </summary>
public class OceanCreatureDes_enMgr : DataMgrBase<OceanCreatureDes_enMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "OceanCreatureDes_en.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(OceanCreatureDes_enBean);
    }

    /// <summary>
    /// 根据id获取OceanCreatureDes_enBean
    /// </summary>
    public OceanCreatureDes_enBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (OceanCreatureDes_enBean)bean;

        return null;
    }
}
