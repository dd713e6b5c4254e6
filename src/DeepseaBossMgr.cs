/*
 * Sets up DataMgrBase with DeepseaBossBean rows and the DeepseaBoss.txt file name, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class DeepseaBossMgr : DataMgrBase<DeepseaBossMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaBoss.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaBossBean);
  }

    /// <summary>
    /// 根据id获取DeepseaBossBean
    /// </summary>
    public DeepseaBossBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a non-null bean is cast to
        // DeepseaBossBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaBossBean)bean;

        return null;
    }
}
