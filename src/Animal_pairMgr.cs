/*
 * Sets up DataMgrBase with Animal_pairBean as the row type and Animal_pair.txt as the data file,
 * and adds a lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Animal_pairMgr : DataMgrBase<Animal_pairMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Animal_pair.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Animal_pairBean);
  }

    /// <summary>
    /// 根据id获取Animal_pairBean
    /// </summary>
    public Animal_pairBean GetDataById(object id)
    {
        // The base lookup returns IDataBean; a null result is returned unchanged, and any other
        // result goes through an explicit cast to Animal_pairBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Animal_pairBean)bean;

        return null;
    }
}
