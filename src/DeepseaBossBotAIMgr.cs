/*
 * Binds DataMgrBase to DeepseaBossBotAIBean rows and the DeepseaBossBotAI.txt file, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class DeepseaBossBotAIMgr : DataMgrBase<DeepseaBossBotAIMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaBossBotAI.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaBossBotAIBean);
  }

    /// <summary>
    /// 根据id获取DeepseaBossBotAIBean
    /// </summary>
    public DeepseaBossBotAIBean GetDataById(object id)
    {
        // A null result is returned unchanged; a non-null bean of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaBossBotAIBean)bean;

        return null;
    }
}
