/*
 * Binds DataMgrBase to CreateRoleBean rows and the CreateRole.txt file, and adds a lookup by id
 * that returns the typed bean.
 */
using System;
using ExcelParser;


public class CreateRoleMgr : DataMgrBase<CreateRoleMgr>
{



	//数据文件名称
	protected override string GetXlsxPath()
	{
		return "CreateRole.txt";
    }

  //返回Bean的类型
  protected override Type GetBeanType()
  {
      return typeof(CreateRoleBean);
  }

    /// <summary>
    /// 根据id获取CreateRoleBean
    /// </summary>
    public CreateRoleBean GetDataById(object id)
    {
        // A null result from the base lookup is returned as null; a found bean is cast to
        // CreateRoleBean.
        IDataBean bean = _GetDataById(id);
        if (bean != null)
            return (CreateRoleBean)bean;

        return null;
    }
}
