using System;
using ExcelParser;


/// <summary>
/// Loads item.txt as itemBean rows and returns one by id.
/// </summary>
public class itemMgr : DataMgrBase<itemMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "item.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(itemBean);
  }

    /// <summary>
    /// 根据id获取itemBean
    /// </summary>
    public itemBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (itemBean)bean;

        return null;
    }
}
