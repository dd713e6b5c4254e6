/*
 * Sets up DataMgrBase with LevelExpBean rows and the LevelExp.txt file, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class LevelExpMgr : DataMgrBase<LevelExpMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "LevelExp.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(LevelExpBean);
  }

    /// <summary>
    /// 根据id获取LevelExpBean
    /// </summary>
    public LevelExpBean GetDataById(object id)
    {
        // The result is cast only when it is non-null, so a missing id yields null.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (LevelExpBean)bean;

        return null;
    }
}
