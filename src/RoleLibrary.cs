/*
 * Holds the roles built from server Surface records in the order they arrive, plus one role marked
 * as the default. Callers fill it with AddRole or AddRoleArray, then read roles by index or take
 * the default.
 */
using UnityEngine;
using System.Collections.Generic;

using COMMON;

public class RoleLibrary
{
	#region private values
	//角色库
	private List<RoleData> roleList;
	//默认角色
	private RoleData defaultRole;
    #endregion

    #region consturtors
    public RoleLibrary()
	{
		roleList = new List<RoleData>();

	}

	#endregion

	#region public
	//设置默认角色
	public void SetDefaultRole(int index)
	{
		// An out-of-range index leaves the current default unchanged.
		if(index < 0 || index >= roleList.Count)
		{
			//没找到这个角色
			return;
		}
		defaultRole = roleList[index];
	}

	//增加角色
	public void AddRole(Surface data, bool isDefault)
	{
		RoleData roleData = RoleData.New();
		roleData.UpdateWithSurface(data);

		if (isDefault)
		{
			//设置为默认角色
			defaultRole = roleData;
		}

		roleList.Add(roleData);
	}

	//增加角色组
	public void AddRoleArray(Google.Protobuf.Collections.RepeatedField<COMMON.Surface> dataArray)
	{

		// Replaces the whole list. For an empty array, SetDefaultRole(0) returns early, so an
		// earlier default role is kept.
		roleList.Clear();
		for (int i = 0; i < dataArray.Count; i++)
		{	
			AddRole(dataArray[i], false);
		}
		//默认设置角色0
		SetDefaultRole(0);
	}

	//是否存在角色
	public bool IsExistRole()
	{
		return roleList.Count > 0;
	}

	//获取默认角色
	public RoleData GetDefaultRole()
	{
		return defaultRole;
	}

	//通过索引得到角色(0和服务器返回的角色组顺序一致)
	public RoleData GetRole(int index)
	{
		if(index < 0 || index >= roleList.Count)
			return null;
		return roleList[index];
	}

	//得到角色列表
	public List<RoleData> GetRoleDataList()
	{
		// Returns the live list, so changes made by callers alter the library.
		return roleList;
	}
	#endregion
}
