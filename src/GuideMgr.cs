/*
 * Sets up DataMgrBase with GuideBean rows and the Guide.txt file, and adds a lookup by id that
 * returns the typed bean.
 */
using System;
using ExcelParser;


public class GuideMgr : DataMgrBase<GuideMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Guide.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(GuideBean);
  }

    /// <summary>
    /// 根据id获取GuideBean
    /// </summary>
    public GuideBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so a miss yields null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (GuideBean)bean;

        return null;
    }
}
