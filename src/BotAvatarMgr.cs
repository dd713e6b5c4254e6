/*
 * Binds DataMgrBase to BotAvatarBean rows and the BotAvatar.txt file, and adds a typed wrapper
 * around the base lookup by id.
 */
using System;
using ExcelParser;


public class BotAvatarMgr : DataMgrBase<BotAvatarMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "BotAvatar.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(BotAvatarBean);
  }

    /// <summary>
    /// 根据id获取BotAvatarBean
    /// </summary>
    public BotAvatarBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so an unknown id yields null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (BotAvatarBean)bean;

        return null;
    }
}
