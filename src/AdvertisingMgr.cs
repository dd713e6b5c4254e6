/*
 * Binds DataMgrBase to AdvertisingBean rows and the file Advertising.txt, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class AdvertisingMgr : DataMgrBase<AdvertisingMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Advertising.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(AdvertisingBean);
  }

    /// <summary>
    /// 根据id获取AdvertisingBean
    /// </summary>
    public AdvertisingBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast, so any
        // other IDataBean type would throw InvalidCastException.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (AdvertisingBean)bean;

        return null;
    }
}
