/*
 * Binds DataMgrBase to ErrorCode_enBean rows and the ErrorCode_en.txt file, and adds a lookup by
 * id that returns the typed bean.
 */
using System;
using ExcelParser;


public class ErrorCode_enMgr : DataMgrBase<ErrorCode_enMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "ErrorCode_en.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ErrorCode_enBean);
  }

    /// <summary>
    /// 根据id获取ErrorCode_enBean
    /// </summary>
    public ErrorCode_enBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so a miss returns null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ErrorCode_enBean)bean;

        return null;
    }
}
