/*
 * Builds one racer object per server player entry and keeps them in playerDic by entry id, with
 * the local player's racer also held in mainRole. Init creates the race modules; GeneratePlayers
 * fills the dictionary, UpdatePlayerData and PauseGame pass calls on to the racers in it, and
 * UnInit tears every racer down and empties it.
 */
using System.Collections.Generic;
using proxy;

/// <summary>
/// 竞速中的所有赛手：按服务器数据生成，主角单独保存
/// </summary>
public class RacePlayerController
{
    public Dictionary<int, RacePlayer> playerDic = new Dictionary<int, RacePlayer>();
    public MainRoleRacePlayer mainRole;
    public RaceModules raceModules;

    public void Init()
    {
        raceModules = new RaceModules();
        raceModules.Init();
    }

    /// <summary>
    /// 第 i 个赛手占第 i 条赛道；Surface 的角色ID等于当前角色的是主角
    /// </summary>
    public void GeneratePlayers(RACE.RaceInfo raceInfo)
    {
        ulong myRoleId = ProxyManager.GetInstance().GetProxyByType<RoleDataProxy>().GetCurRoleDataID();
        for (int i = 0; i < raceInfo.Player.Count; i++)
        {
            RACE.RacePlayer data = raceInfo.Player[i];
            // An id already present is skipped, so calling again with the same RaceInfo adds
            // nothing and keeps the lane index given the first time.
            if (playerDic.ContainsKey(data.Id))
            {
                continue;
            }
            // Only the first entry whose role id matches the current role becomes mainRole; a
            // later match, or an entry with a null Player, gets a plain RacePlayer.
            if (mainRole == null && data.Player != null && data.Player.RoleId == myRoleId)
            {
                mainRole = new MainRoleRacePlayer();
                playerDic.Add(data.Id, mainRole);
                mainRole.Init(data, i);
            }
            else
            {
                RacePlayer player = new RacePlayer();
                playerDic.Add(data.Id, player);
                player.Init(data, i);
            }
        }
    }

    public void UpdatePlayerData(RACE.RaceInfo raceInfo)
    {
        for (int i = 0; i < raceInfo.Player.Count; i++)
        {
            RacePlayer player;
            // Entries whose id was not added by GeneratePlayers are ignored; no racer is created
            // here.
            if (playerDic.TryGetValue(raceInfo.Player[i].Id, out player))
            {
                player.UpdatePlayerData(raceInfo.Player[i]);
            }
        }
    }

    public void PauseGame(bool isPause)
    {
        foreach (RacePlayer player in playerDic.Values)
        {
            player.PauseGame(isPause);
        }
    }

    /// <summary>
    /// 新手引导开始比赛时固定选择间隔 1
    /// </summary>
    public void GuideStartGame()
    {
        ProxyManager.GetInstance().GetProxyByType<RaceProxy>().ChooseGap(1);
    }

    public void UnInit()
    {
        foreach (RacePlayer player in playerDic.Values)
        {
            player.UnInit();
        }
        playerDic.Clear();
        // Clearing mainRole lets the next GeneratePlayers pick the local player again.
        mainRole = null;
    }
}
