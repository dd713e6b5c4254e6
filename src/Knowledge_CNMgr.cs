/*
 * Binds DataMgrBase to Knowledge_CNBean rows and the Knowledge_CN.txt file, and adds a lookup by
 * id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Knowledge_CNMgr : DataMgrBase<Knowledge_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Knowledge_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Knowledge_CNBean);
  }

    /// <summary>
    /// 根据id获取Knowledge_CNBean
    /// </summary>
    public Knowledge_CNBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // Knowledge_CNBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Knowledge_CNBean)bean;

        return null;
    }
}
