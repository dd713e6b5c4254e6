/*
 * Binds DataMgrBase to HandbookGlobalBean rows and the HandbookGlobal.txt file name, and wraps the
 * base lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class HandbookGlobalMgr : DataMgrBase<HandbookGlobalMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "HandbookGlobal.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(HandbookGlobalBean);
  }

    /// <summary>
    /// 根据id获取HandbookGlobalBean
    /// </summary>
    public HandbookGlobalBean GetDataById(object id)
    {
        // A null result is returned unchanged; a found bean is cast to HandbookGlobalBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (HandbookGlobalBean)bean;

        return null;
    }
}
