/*
 * Binds DataMgrBase to GlobalconfigBean rows and the Globalconfig.txt file, and adds a lookup by
 * id that returns the typed bean.
 */
using System;
using ExcelParser;


public class GlobalconfigMgr : DataMgrBase<GlobalconfigMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Globalconfig.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(GlobalconfigBean);
  }

    /// <summary>
    /// 根据id获取GlobalconfigBean
    /// </summary>
    public GlobalconfigBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean of another type
        // would throw InvalidCastException.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (GlobalconfigBean)bean;

        return null;
    }
}
