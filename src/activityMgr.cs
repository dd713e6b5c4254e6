using System;
using ExcelParser;


/// <summary>
/// Loads activity.txt as activityBean rows and returns one by id.
/// </summary>
public class activityMgr : DataMgrBase<activityMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "activity.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(activityBean);
  }

    /// <summary>
    /// 根据id获取activityBean
    /// </summary>
    public activityBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (activityBean)bean;

        return null;
    }
}
