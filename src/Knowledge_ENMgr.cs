/*
 * Sets up DataMgrBase with Knowledge_ENBean rows and the Knowledge_EN.txt file name, and adds a
 * typed wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class Knowledge_ENMgr : DataMgrBase<Knowledge_ENMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Knowledge_EN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Knowledge_ENBean);
  }

    /// <summary>
    /// 根据id获取Knowledge_ENBean
    /// </summary>
    public Knowledge_ENBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so an unknown id returns null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Knowledge_ENBean)bean;

        return null;
    }
}
