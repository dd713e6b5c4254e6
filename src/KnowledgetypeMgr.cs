/*
 * Sets up DataMgrBase with KnowledgetypeBean rows and the Knowledgetype.txt file, and wraps the
 * untyped base lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class KnowledgetypeMgr : DataMgrBase<KnowledgetypeMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Knowledgetype.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(KnowledgetypeBean);
  }

    /// <summary>
    /// 根据id获取KnowledgetypeBean
    /// </summary>
    public KnowledgetypeBean GetDataById(object id)
    {
        // A miss in the base lookup returns null here too; a found bean is cast to
        // KnowledgetypeBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (KnowledgetypeBean)bean;

        return null;
    }
}
