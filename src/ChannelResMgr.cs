/*
 * Sets up DataMgrBase with ChannelResBean rows and the ChannelRes.txt file name, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class ChannelResMgr : DataMgrBase<ChannelResMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ChannelRes.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ChannelResBean);
  }

    /// <summary>
    /// 根据id获取ChannelResBean
    /// </summary>
    public ChannelResBean GetDataById(object id)
    {
        // A miss in the base lookup gives null here as well; a hit is cast to ChannelResBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ChannelResBean)bean;

        return null;
    }
}
