using System;
using ExcelParser;


/// <summary>
/// Loads activity_h5.txt as rows of activity_h5Bean and looks them up by id.
/// </summary>
public class activity_h5Mgr : DataMgrBase<activity_h5Mgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		// File name only; the base class decides the folder and loading.
		return "activity_h5.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(activity_h5Bean);
  }

    /// <summary>
    /// 根据id获取activity_h5Bean
    /// </summary>
    public activity_h5Bean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (activity_h5Bean)bean;

        return null;
    }
}
