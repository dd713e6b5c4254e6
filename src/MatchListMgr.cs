/*
 * Sets up DataMgrBase with MatchListBean rows and the MatchList.txt file, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class MatchListMgr : DataMgrBase<MatchListMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "MatchList.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(MatchListBean);
  }

    /// <summary>
    /// 根据id获取MatchListBean
    /// </summary>
    public MatchListBean GetDataById(object id)
    {
        // A miss returns null; a non-null result is cast to MatchListBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (MatchListBean)bean;

        return null;
    }
}
