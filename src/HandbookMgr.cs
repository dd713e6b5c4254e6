/*
 * Sets up DataMgrBase with HandbookBean rows and the Handbook.txt file, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class HandbookMgr : DataMgrBase<HandbookMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Handbook.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(HandbookBean);
  }

    /// <summary>
    /// 根据id获取HandbookBean
    /// </summary>
    public HandbookBean GetDataById(object id)
    {
        // A miss returns null; a non-null bean of another IDataBean type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (HandbookBean)bean;

        return null;
    }
}
