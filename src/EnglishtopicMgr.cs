/*
 * Sets up DataMgrBase with EnglishtopicBean rows and the Englishtopic.txt file, and adds a typed
 * wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class EnglishtopicMgr : DataMgrBase<EnglishtopicMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Englishtopic.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(EnglishtopicBean);
  }

    /// <summary>
    /// 根据id获取EnglishtopicBean
    /// </summary>
    public EnglishtopicBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a found bean is cast to
        // EnglishtopicBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (EnglishtopicBean)bean;

        return null;
    }
}
