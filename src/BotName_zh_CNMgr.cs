/*
 * Binds DataMgrBase to BotName_zh_CNBean rows and the file BotName_zh_CN.txt, and wraps the base
 * lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class BotName_zh_CNMgr : DataMgrBase<BotName_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "BotName_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(BotName_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取BotName_zh_CNBean
    /// </summary>
    public BotName_zh_CNBean GetDataById(object id)
    {
        // A null result is returned unchanged; any non-null result of another IDataBean type would
        // throw InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (BotName_zh_CNBean)bean;

        return null;
    }
}
