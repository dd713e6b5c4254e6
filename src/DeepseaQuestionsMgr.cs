/*
 * Binds DataMgrBase to DeepseaQuestionsBean rows and the DeepseaQuestions.txt file name, and adds
 * a lookup by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class DeepseaQuestionsMgr : DataMgrBase<DeepseaQuestionsMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "DeepseaQuestions.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(DeepseaQuestionsBean);
  }

    /// <summary>
    /// 根据id获取DeepseaQuestionsBean
    /// </summary>
    public DeepseaQuestionsBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null result of another IDataBean type would
        // throw InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (DeepseaQuestionsBean)bean;

        return null;
    }
}
