/*
 * Sets up DataMgrBase with AudioFilesBean rows and the AudioFiles.txt file name, and adds a lookup
 * by id that returns the typed bean.
 */
using System;
using ExcelParser;


public class AudioFilesMgr : DataMgrBase<AudioFilesMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "AudioFiles.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(AudioFilesBean);
  }

    /// <summary>
    /// 根据id获取AudioFilesBean
    /// </summary>
    public AudioFilesBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null bean is cast, so a bean of another type
        // would throw InvalidCastException.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (AudioFilesBean)bean;

        return null;
    }
}
