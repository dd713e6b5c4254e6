/*
 * Sets up DataMgrBase with BotName_enBean rows and the BotName_en.txt file name, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class BotName_enMgr : DataMgrBase<BotName_enMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "BotName_en.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(BotName_enBean);
  }

    /// <summary>
    /// 根据id获取BotName_enBean
    /// </summary>
    public BotName_enBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // BotName_enBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (BotName_enBean)bean;

        return null;
    }
}
