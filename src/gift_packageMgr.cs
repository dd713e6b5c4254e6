using System;
using ExcelParser;


/// <summary>
/// Loads gift_package.txt as gift_packageBean rows and returns one by its id.
/// </summary>
public class gift_packageMgr : DataMgrBase<gift_packageMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "gift_package.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(gift_packageBean);
  }

    /// <summary>
    /// 根据id获取gift_packageBean
    /// </summary>
    public gift_packageBean GetDataById(object id)
    {
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (gift_packageBean)bean;

        return null;
    }
}
