/*
 * Binds DataMgrBase to Knowledge_fallBean rows and the Knowledge_fall.txt file, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Knowledge_fallMgr : DataMgrBase<Knowledge_fallMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Knowledge_fall.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Knowledge_fallBean);
  }

    /// <summary>
    /// 根据id获取Knowledge_fallBean
    /// </summary>
    public Knowledge_fallBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null result of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Knowledge_fallBean)bean;

        return null;
    }
}
