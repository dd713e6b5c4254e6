/*
 * Binds DataMgrBase to FishSchoolBean rows and the FishSchool.txt file, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class FishSchoolMgr : DataMgrBase<FishSchoolMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "FishSchool.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(FishSchoolBean);
  }

    /// <summary>
    /// 根据id获取FishSchoolBean
    /// </summary>
    public FishSchoolBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so an unknown id yields null instead of an
        // exception.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (FishSchoolBean)bean;

        return null;
    }
}
