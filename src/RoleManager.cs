/*
 * Exposes one RoleLibrary through a singleton and forwards each role query and addition to it
 * unchanged.
 */
using UnityEngine;
using System.Collections.Generic;
using Core;
using Google.Protobuf.Collections;
using COMMON;
public class RoleManager : TSingleton<RoleManager>
{
	private RoleLibrary roleLib;

	public RoleManager()
	{
		roleLib = new RoleLibrary();
	}

	#region public

	public bool IsExistRole()
	{
		return roleLib.IsExistRole();
	}

	public RoleData GetDefaultRole()
	{
		return roleLib.GetDefaultRole();
	}

	//角色索引0是默认角色
	public RoleData GetTargetRole(int index)
	{
		return roleLib.GetRole(index);
	}

	//得到默认角色Id
	public ulong GetDefaultRoleId()
	{
		// With no default role set, either because nothing was added or only empty arrays were, an
		// error is logged and 0 is returned as the id.
		RoleData roleData = GetDefaultRole();
		if(roleData == null)
		{
			Debug.LogError("默认角色不存在");
			return 0;
		}
		return roleData.GetRoleId();
	}

	public void AddRole(COMMON.Surface data, bool isDefault)
	{
		roleLib.AddRole(data, isDefault);
	}

	public void AddRoleArray(Google.Protobuf.Collections.RepeatedField<COMMON.Surface> dataArray)
	{
		// The library clears its list first, so earlier roles are dropped.
		roleLib.AddRoleArray(dataArray);
	}

    //获得角色列表
    public List<RoleData> GetRoleDataList()
    {
        return roleLib.GetRoleDataList();
    }
	#endregion
}
