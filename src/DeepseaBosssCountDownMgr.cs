/*
 * Binds DataMgrBase to DeepseaBosssCountDownBean rows and the file DeepseaBosssCountDown.txt, and
 * wraps the untyped base lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class DeepseaBosssCountDownMgr : DataMgrBase<DeepseaBosssCountDownMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaBosssCountDown.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaBosssCountDownBean);
  }

    /// <summary>
    /// 根据id获取DeepseaBosssCountDownBean
    /// </summary>
    public DeepseaBosssCountDownBean GetDataById(object id)
    {
        // A miss in the base lookup returns null here too; a non-null result is cast to
        // DeepseaBosssCountDownBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaBosssCountDownBean)bean;

        return null;
    }
}
