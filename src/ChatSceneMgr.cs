/*
 * Binds DataMgrBase to ChatSceneBean rows and the ChatScene.txt file, and adds a lookup by id that
 * returns the typed bean.
 */
using System;
using ExcelParser;


public class ChatSceneMgr : DataMgrBase<ChatSceneMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ChatScene.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ChatSceneBean);
  }

    /// <summary>
    /// 根据id获取ChatSceneBean
    /// </summary>
    public ChatSceneBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // ChatSceneBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ChatSceneBean)bean;

        return null;
    }
}
