/*
 * Sets up DataMgrBase with Msg_zh_CNBean rows and the Msg_zh_CN.txt file name, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Msg_zh_CNMgr : DataMgrBase<Msg_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Msg_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Msg_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取Msg_zh_CNBean
    /// </summary>
    public Msg_zh_CNBean GetDataById(object id)
    {
        // A null result is returned unchanged; a non-null bean of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Msg_zh_CNBean)bean;

        return null;
    }
}
