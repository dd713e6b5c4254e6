/*
 * Sets up DataMgrBase with CommonVoice_zh_CNBean rows and the file CommonVoice_zh_CN.txt, and adds
 * a lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class CommonVoice_zh_CNMgr : DataMgrBase<CommonVoice_zh_CNMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "CommonVoice_zh_CN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(CommonVoice_zh_CNBean);
  }

    /// <summary>
    /// 根据id获取CommonVoice_zh_CNBean
    /// </summary>
    public CommonVoice_zh_CNBean GetDataById(object id)
    {
        // A miss returns null; a non-null bean of another IDataBean type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (CommonVoice_zh_CNBean)bean;

        return null;
    }
}
