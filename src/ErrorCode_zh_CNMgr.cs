/*
 * Sets up DataMgrBase with ErrorCode_zh_CNBean rows and the file ErrorCode_zh_CN.txt, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class ErrorCode_zh_CNMgr : DataMgrBase<ErrorCode_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ErrorCode_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ErrorCode_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取ErrorCode_zh_CNBean
    /// </summary>
    public ErrorCode_zh_CNBean GetDataById(object id)
    {
        // A null result is returned unchanged; a non-null bean of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ErrorCode_zh_CNBean)bean;

        return null;
    }
}
