/*
 * Binds DataMgrBase to Konwledge_RewordBean rows and the Konwledge_Reword.txt file, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Konwledge_RewordMgr : DataMgrBase<Konwledge_RewordMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Konwledge_Reword.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Konwledge_RewordBean);
  }

    /// <summary>
    /// 根据id获取Konwledge_RewordBean
    /// </summary>
    public Konwledge_RewordBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so an unknown id yields
        // null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Konwledge_RewordBean)bean;

        return null;
    }
}
