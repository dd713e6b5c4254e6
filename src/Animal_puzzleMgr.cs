/*
 * Binds DataMgrBase to Animal_puzzleBean rows and the file Animal_puzzle.txt, and wraps the
 * untyped base lookup so callers get an Animal_puzzleBean.
 */
using System;
using ExcelParser;


public class Animal_puzzleMgr : DataMgrBase<Animal_puzzleMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Animal_puzzle.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(Animal_puzzleBean);
  }

    /// <summary>
    /// 根据id获取Animal_puzzleBean
    /// </summary>
    public Animal_puzzleBean GetDataById(object id)
    {
        // Null stays null; a non-null result of another IDataBean type would throw
        // InvalidCastException at the cast.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (Animal_puzzleBean)bean;

        return null;
    }
}
