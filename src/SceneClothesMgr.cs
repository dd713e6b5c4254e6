using System;
using ExcelParser;

/// <summary>
/// Loads SceneClothes.txt as SceneClothesBean rows and returns one by id.
/// </summary>
public class SceneClothesMgr : DataMgrBase<SceneClothesMgr>
{
    //数据文件名称
    protected override string GetXlsxPath()
    {
        return "SceneClothes.txt";
    }

    //返回Bean的类型
    protected override Type GetBeanType()
    {
        return typeof(SceneClothesBean);
    }

    /// <summary>
    /// 根据id获取SceneClothesBean
    /// </summary>
    public SceneClothesBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (SceneClothesBean)bean;

        return null;
    }
}
