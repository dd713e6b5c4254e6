/*
 * Sets up DataMgrBase with ChatContent_ENBean rows and the file ChatContent_EN.txt, and adds a
 * typed wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class ChatContent_ENMgr : DataMgrBase<ChatContent_ENMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ChatContent_EN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ChatContent_ENBean);
  }

    /// <summary>
    /// 根据id获取ChatContent_ENBean
    /// </summary>
    public ChatContent_ENBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null result of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ChatContent_ENBean)bean;

        return null;
    }
}
