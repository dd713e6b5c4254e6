/*
 * Sets up DataMgrBase with DeepseaMatchBean rows and the DeepseaMatch.txt file, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class DeepseaMatchMgr : DataMgrBase<DeepseaMatchMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaMatch.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaMatchBean);
  }

    /// <summary>
    /// 根据id获取DeepseaMatchBean
    /// </summary>
    public DeepseaMatchBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so an unknown id yields null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaMatchBean)bean;

        return null;
    }
}
