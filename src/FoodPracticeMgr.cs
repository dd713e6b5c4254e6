/*
 * Sets up DataMgrBase with FoodPracticeBean rows and the FoodPractice.txt file name, and adds a
 * typed wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class FoodPracticeMgr : DataMgrBase<FoodPracticeMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "FoodPractice.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(FoodPracticeBean);
  }

    /// <summary>
    /// 根据id获取FoodPracticeBean
    /// </summary>
    public FoodPracticeBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null result is cast to FoodPracticeBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (FoodPracticeBean)bean;

        return null;
    }
}
