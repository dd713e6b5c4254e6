/*
 * Sets up DataMgrBase with LastName_enBean rows and the LastName_en.txt file name, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class LastName_enMgr : DataMgrBase<LastName_enMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "LastName_en.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(LastName_enBean);
  }

    /// <summary>
    /// 根据id获取LastName_enBean
    /// </summary>
    public LastName_enBean GetDataById(object id)
    {
        // A null result is returned unchanged; a non-null bean of another type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (LastName_enBean)bean;

        return null;
    }
}
