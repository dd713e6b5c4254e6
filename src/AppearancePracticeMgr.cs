/*
 * Binds DataMgrBase to AppearancePracticeBean rows and the file AppearancePractice.txt, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class AppearancePracticeMgr : DataMgrBase<AppearancePracticeMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "AppearancePractice.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(AppearancePracticeBean);
  }

    /// <summary>
    /// 根据id获取AppearancePracticeBean
    /// </summary>
    public AppearancePracticeBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so a miss returns null
        // instead of throwing.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (AppearancePracticeBean)bean;

        return null;
    }
}
