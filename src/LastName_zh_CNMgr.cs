/*
 * Binds DataMgrBase to LastName_zh_CNBean rows and the LastName_zh_CN.txt file, and adds a typed
 * wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class LastName_zh_CNMgr : DataMgrBase<LastName_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "LastName_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(LastName_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取LastName_zh_CNBean
    /// </summary>
    public LastName_zh_CNBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // LastName_zh_CNBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (LastName_zh_CNBean)bean;

        return null;
    }
}
