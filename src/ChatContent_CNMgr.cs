/*
 * Binds DataMgrBase to ChatContent_CNBean rows and the ChatContent_CN.txt file, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class ChatContent_CNMgr : DataMgrBase<ChatContent_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ChatContent_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ChatContent_CNBean);
  }

    /// <summary>
    /// 根据id获取ChatContent_CNBean
    /// </summary>
    public ChatContent_CNBean GetDataById(object id)
    {
        // The base lookup returns IDataBean; only a non-null result is cast, so an unknown id
        // returns null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ChatContent_CNBean)bean;

        return null;
    }
}
