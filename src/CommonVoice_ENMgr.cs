/*
 * Binds DataMgrBase to CommonVoice_ENBean rows and the CommonVoice_EN.txt file, and wraps the
 * untyped base lookup so callers get a typed bean.
 */
using System;
using ExcelParser;


public class CommonVoice_ENMgr : DataMgrBase<CommonVoice_ENMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "CommonVoice_EN.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(CommonVoice_ENBean);
  }

    /// <summary>
    /// 根据id获取CommonVoice_ENBean
    /// </summary>
    public CommonVoice_ENBean GetDataById(object id)
    {
        // A null result is returned unchanged; a non-null result is cast to CommonVoice_ENBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (CommonVoice_ENBean)bean;

        return null;
    }
}
