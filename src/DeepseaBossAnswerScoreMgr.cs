/*
 * Sets up DataMgrBase with DeepseaBossAnswerScoreBean rows and the file
 * DeepseaBossAnswerScore.txt, and adds a typed wrapper around the base lookup by id.
 */
using System;
using ExcelParser;


public class DeepseaBossAnswerScoreMgr : DataMgrBase<DeepseaBossAnswerScoreMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaBossAnswerScore.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaBossAnswerScoreBean);
  }

    /// <summary>
    /// 根据id获取DeepseaBossAnswerScoreBean
    /// </summary>
    public DeepseaBossAnswerScoreBean GetDataById(object id)
    {
        // The base lookup is untyped; only a non-null result is cast, so an unknown id returns
        // null rather than throwing.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaBossAnswerScoreBean)bean;

        return null;
    }
}
