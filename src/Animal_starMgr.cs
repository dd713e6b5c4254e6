/*
 * Sets up DataMgrBase with Animal_starBean rows and the Animal_star.txt file name, and adds a
 * lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class Animal_starMgr : DataMgrBase<Animal_starMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Animal_star.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Animal_starBean);
  }

    /// <summary>
    /// 根据id获取Animal_starBean
    /// </summary>
    public Animal_starBean GetDataById(object id)
    {
        // A missing id gives null from the base and null here; a found bean is cast to
        // Animal_starBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Animal_starBean)bean;

        return null;
    }
}
