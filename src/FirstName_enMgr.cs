/*
 * Binds DataMgrBase to FirstName_enBean rows and the FirstName_en.txt file, and wraps the base
 * lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class FirstName_enMgr : DataMgrBase<FirstName_enMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "FirstName_en.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(FirstName_enBean);
  }

    /// <summary>
    /// 根据id获取FirstName_enBean
    /// </summary>
    public FirstName_enBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // FirstName_enBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (FirstName_enBean)bean;

        return null;
    }
}
