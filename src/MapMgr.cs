/*
 * Binds DataMgrBase to MapBean rows and the Map.txt file, and adds a lookup by id that returns the
 * typed bean.
 */
using System;
using ExcelParser;


public class MapMgr : DataMgrBase<MapMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "Map.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(MapBean);
  }

    /// <summary>
    /// 根据id获取MapBean
    /// </summary>
    public MapBean GetDataById(object id)
    {
        // A null result is returned as null; a non-null bean of another type would throw
        // InvalidCastException.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (MapBean)bean;

        return null;
    }
}
