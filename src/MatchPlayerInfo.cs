using COMMON;
using UnityEngine;
using System.Collections.Generic;
using System;
using LitJson;
using CLIENT;
using ResourceLoader;

/// <summary>
/// 匹配玩家簡單信息
/// </summary>
public class MatchPlayerInfo
{
    /// <summary>
    /// Carries the id passed to the constructor; nothing shown reads it.
    /// </summary>
    private int m_playerId;
    private RoleData m_roleInfo;
    private Surface m_surface;

    /// <summary>
    /// 初始化信息
    /// </summary>
    /// <param name="data">Data.</param>
    public MatchPlayerInfo(Surface data,int playerId)
    {
        m_surface = data;
        m_playerId = playerId;
        m_roleInfo = RoleData.New();
        m_roleInfo.UpdateWithSurface(data);
    }

    public ulong GetId()
    {
        return m_roleInfo.roleId;
    }

    public int GetJob()
    {
        return m_roleInfo.job;
    }

    public string GetName()
    {
        return m_roleInfo.name;
    }

    /// <summary>
    /// 获取性别
    /// </summary>
    public bool IsBoy()
    {
        return m_roleInfo.IsBoy();
    }
   
    /// <summary>
    /// 是否存在玩家
    /// </summary>
    /// <returns><c>true</c>, if exist player was ised, <c>false</c> otherwise.</returns>
    /// <param name="playerId">Player identifier.</param>
    public bool IsExistPlayer(ulong playerId)
    {
        // Compares the role id, not the playerId given to the constructor.
        return m_roleInfo.roleId == playerId;
    }
        
    public Surface GetSurface()
    {
        return m_surface;
    }
}

/// <summary>
/// 匹配玩家库
/// </summary>
public class MatchPlayerLibrary
{
    public MatchPlayerLibrary()
    {
        playerList = new List<MatchPlayerInfo>();
    }

    public void AddPlayer(Surface data, int playerId=0)
    {
        playerList.Add(new MatchPlayerInfo(data,playerId));
    }

    /// <summary>
    /// 添加玩家信息
    /// </summary>
    /// <param name="dataArray">Data array.</param>
    public void AddPlayerArray(Google.Protobuf.Collections.RepeatedField<Surface> dataArray)
    {
        playerList.Clear();
        for (int i = 0; i < dataArray.Count; i++)
        {
            AddPlayer(dataArray[i]);
        }
    }

    /// <summary>
    /// 添加玩家信息
    /// </summary>
    /// <param name="dataArray">Data array.</param>
    public void AddPlayerArray(Google.Protobuf.Collections.RepeatedField<QUESTION.QuestionPlayer> dataArray)
    {
        playerList.Clear();
        for (int i = 0; i < dataArray.Count; i++)
        {
            AddPlayer(dataArray[i].Player,dataArray[i].Id);
        }
    }

    /// <summary>
    /// 角色性别
    /// </summary>
    /// <returns><c>true</c>, if boy was ised, <c>false</c> otherwise.</returns>
    /// <param name="index">Index.</param>
    public bool IsBoy(int index)
    {
        // Guards only the upper bound; a negative index still throws.
        if (playerList.Count<= index)
        {
            Debug.LogError("目标下标索引越界 --> " + index);
            return false;
        }

        var item = playerList[index];
        if(item == null)
        {
            Debug.LogError("目标下标索引不存在 --> " + index);
            return false;
        }

        return item.IsBoy();
    }
    
    /// <summary>
    /// 角色名字
    /// </summary>
    /// <returns>The player name.</returns>
    /// <param name="index">Index.</param>
    public string GetPlayerName(int index)
    {
        // No bounds check here, so an out-of-range index throws.
        var item = playerList[index];
        if (item == null)
        {
            Debug.LogError("目标下标索引不存在 --> " + index);
            return string.Empty;
        }

        return item.GetName();
    }

    /// <summary>
    /// 获取角色下标
    /// </summary>
    /// <returns>The player index.</returns>
    /// <param name="playerId">Player identifier.</param>
    public int GetPlayerIndex(ulong playerId)
    {
        for (int i = 0; i < playerList.Count; i++)
        {
            if (playerList[i].IsExistPlayer(playerId))
            {
                return i;
            }
        }

        Debug.LogError("目标角色不存在 --> " + playerId);

        // Returns 0 when the id is not found, which is also a valid index for the first player.
        return 0;
    }

    /// <summary>
    /// 获取角色ID
    /// </summary>
    /// <returns>The player I.</returns>
    /// <param name="index">Index.</param>
    public ulong GetPlayerID(int index)
    {
        var item = playerList[index];
        if (item == null)
        {
            Debug.LogError("目标下标索引不存在 --> " + index);
            return 0;
        }

        return item.GetId();
    }

    /// <summary>
    /// 获取匹配玩家数量
    /// </summary>
    /// <returns>The match player number.</returns>
    public int GetMatchPlayerNumber()
    {
        return playerList.Count;
    }

    /// <summary>
    /// 获取匹配玩家列表
    /// </summary>
    /// <returns>The match player list.</returns>
    public List<MatchPlayerInfo> GetMatchPlayerList()
    {       
        return playerList;
    }

    /// <summary>
    /// Index order follows the order of the last array added.
    /// </summary>
    private List<MatchPlayerInfo> playerList;
}
