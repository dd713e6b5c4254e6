/*
 * Sets up DataMgrBase with ClothesBean rows and the Clothes.txt file name, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class ClothesMgr : DataMgrBase<ClothesMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Clothes.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(ClothesBean);
  }

    /// <summary>
    /// 根据id获取ClothesBean
    /// </summary>
    public ClothesBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so a missing id yields null instead of an
        // exception.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (ClothesBean)bean;

        return null;
    }
}
