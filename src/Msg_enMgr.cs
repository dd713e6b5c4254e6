/*
 * Binds DataMgrBase to Msg_enBean rows and the Msg_en.txt file, and adds a lookup by id that
 * returns the typed bean.
 */
using System;
using ExcelParser;


public class Msg_enMgr : DataMgrBase<Msg_enMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Msg_en.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Msg_enBean);
  }

    /// <summary>
    /// 根据id获取Msg_enBean
    /// </summary>
    public Msg_enBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so a miss returns null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Msg_enBean)bean;

        return null;
    }
}
