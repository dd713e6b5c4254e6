/*
 * Sets up DataMgrBase with FirstName_zh_CNBean rows and the FirstName_zh_CN.txt file name, and
 * adds a lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class FirstName_zh_CNMgr : DataMgrBase<FirstName_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "FirstName_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(FirstName_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取FirstName_zh_CNBean
    /// </summary>
    public FirstName_zh_CNBean GetDataById(object id)
    {
        // A miss returns null; a non-null result of another IDataBean type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (FirstName_zh_CNBean)bean;

        return null;
    }
}
