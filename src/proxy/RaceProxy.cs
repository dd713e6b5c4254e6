/*
 * Holds the game server's latest race info and settlement, and passes race messages on to RaceMgr
 * and its player controller. It also sends the player's own moves. __SetInfo stores each info
 * message together with its arrival time, so GetRealTime can run the server's race clock forward
 * locally. The countdown and start messages edit raceInfo in place, so an init or info message has
 * to arrive before them. AddNotify and RemoveNotify both go through __Listen, so each handler is
 * removed under the same key it was added with.
 */
using System;
using CLIENT;
using Core;
using Core.Network;
using RACE;
using UnityEngine;

namespace proxy
{
    /// <summary>
    /// The race: its state from the game server (100 init, 116 info, 110 countdown, 106 start,
    /// 102 a racer's lane, 108 a racer at a question, 104 settle, 105 rank) and the player's moves
    /// (101 road, 107 collide, 111 speed gap).
    /// </summary>
    public class RaceProxy : ProxyBase
    {
        /// <summary>
        /// Replaced whole on init and info messages; the countdown and start handlers change its
        /// Step and times in place.
        /// </summary>
        public RaceInfo raceInfo;
        public RaceSettle raceSettle;
        /// <summary>
        /// Time.realtimeSinceStartup when raceInfo's clock was last set; GetRealTime counts local
        /// time from here.
        /// </summary>
        private float m_infoTime;

        public override void AddNotify()
        {
            base.AddNotify();
            __Listen(GAME_MSG_ID.NotifyRaceInitInfo, OnRaceInitInfo, true);
            __Listen(GAME_MSG_ID.ResGetRaceInfo, OnRaceInfo, true);
            __Listen(GAME_MSG_ID.NotifyRaceSettle, OnRaceSettle, true);
            __Listen(GAME_MSG_ID.NotifyRaceRank, OnRaceRank, true);
            __Listen(GAME_MSG_ID.ResCommendedRace, OnCommendedResponse, true);
            __Listen(GAME_MSG_ID.NotifyRaceCd, OnRaceCd, true);
            __Listen(GAME_MSG_ID.NotifyRaceStart, OnRaceStart, true);
            __Listen(GAME_MSG_ID.NotifyRaceChangeRoad, OnRaceChangeRoad, true);
            __Listen(GAME_MSG_ID.NotifyRaceCollide, OnRaceCollide, true);
        }

        public override void RemoveNotify()
        {
            base.RemoveNotify();
            __Listen(GAME_MSG_ID.NotifyRaceInitInfo, OnRaceInitInfo, false);
            __Listen(GAME_MSG_ID.ResGetRaceInfo, OnRaceInfo, false);
            __Listen(GAME_MSG_ID.NotifyRaceSettle, OnRaceSettle, false);
            __Listen(GAME_MSG_ID.NotifyRaceRank, OnRaceRank, false);
            __Listen(GAME_MSG_ID.ResCommendedRace, OnCommendedResponse, false);
            __Listen(GAME_MSG_ID.NotifyRaceCd, OnRaceCd, false);
            __Listen(GAME_MSG_ID.NotifyRaceStart, OnRaceStart, false);
            __Listen(GAME_MSG_ID.NotifyRaceChangeRoad, OnRaceChangeRoad, false);
            __Listen(GAME_MSG_ID.NotifyRaceCollide, OnRaceCollide, false);
        }

        /// <summary>
        /// Seconds since the race started: the server's clock at the last info plus the time
        /// passed since it arrived.
        /// </summary>
        public float GetRealTime()
        {
            // Before any init or info message there is no clock, so the result is 0.
            if (raceInfo == null)
            {
                return 0;
            }
            // Example: CurTime 65000 and StartTime 5000 give 60 s, and info that arrived 2.5 s ago
            // adds 2.5, so the result is 62.5 s.
            return (raceInfo.CurTime - raceInfo.StartTime) / 1000f + (Time.realtimeSinceStartup - m_infoTime);
        }

        /// <summary>
        /// Offline race: counts it and goes back to the main page.
        /// </summary>
        public void QuitRaceOffline()
        {
            // The race is counted before the scene changes to the main page.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<RoleDataProxy>().AddRaceNumCount();
            TSingletonM<CustomScenesManager>.GetInstance().LoadMainSceneFromOther(UI.PanelType.MainPagePanel);
        }

        public void CommendedRequest()
        {
            // Sent with no body.
            __SendGame(GAME_MSG_ID.ReqCommendedRace, null);
        }

        public void ReqGetRaceInfo()
        {
            __SendGame(GAME_MSG_ID.ReqGetRaceInfo, null);
        }

        public void JoinMatchRequest(int raceType)
        {
            QUESTION.ReqJoinMatch msg = new QUESTION.ReqJoinMatch();
            msg.Id = raceType;
            // Joining a match goes to the common server, not the game server, with the race type
            // as the match id.
            MessagePackage mp = GetMessagePackage((ushort)COMMON_MSG_ID.ReqJoinMatch, msg);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToCommonServerRequest, mp);
        }

        public void ChooseGap(int gapId)
        {
            ChoseGap msg = new ChoseGap();
            // The gap id travels in the Range field.
            msg.Range = gapId;
            __SendGame(GAME_MSG_ID.ReqRaceChoseSpeed, msg);
        }

        public void RaceCollide(int colliType, float speed)
        {
            ReqRaceCollide msg = new ReqRaceCollide();
            msg.Type = colliType;
            // The speed value travels in the Pos field.
            msg.Pos = speed;
            __SendGame(GAME_MSG_ID.ReqRaceCollide, msg);
        }

        public void ChangeRoad(int changeRoadType)
        {
            ChangeRoad msg = new ChangeRoad();
            msg.Road = changeRoadType;
            __SendGame(GAME_MSG_ID.ReqRaceChangeRoad, msg);
        }

        private void OnRaceInitInfo(MessagePackage mp)
        {
            __SetInfo(mp);
            // The map is loaded from the info just stored.
            RaceMgr.GetInstance().LoadMap(raceInfo);
        }

        private void OnRaceInfo(MessagePackage mp)
        {
            __SetInfo(mp);
            // Refreshes the racers from the new info; __SetInfo has already reset the clock
            // anchor.
            RaceMgr.GetInstance().UpdateRoleInfo(raceInfo);
        }

        private void __SetInfo(MessagePackage mp)
        {
            raceInfo = RaceInfo.Parser.ParseFrom(mp.body);
            // The arrival time is stamped right after parsing, so GetRealTime's local part starts
            // from this message.
            m_infoTime = Time.realtimeSinceStartup;
        }

        private void OnRaceSettle(MessagePackage mp)
        {
            raceSettle = RaceSettle.Parser.ParseFrom(mp.body);
            // raceSettle is stored before GameOver runs, so it can be read from then on.
            RaceMgr.GetInstance().GameOver();
        }

        private void OnRaceRank(MessagePackage mp)
        {
            // Rankings are not stored here; each parsed message is passed straight on.
            EventDispatcher.TriggerEvent<RaceRank>("RankUpdate", RaceRank.Parser.ParseFrom(mp.body));
        }

        private void OnRaceCd(MessagePackage mp)
        {
            // Writes into the existing raceInfo, which must come from an earlier init or info
            // message.
            raceInfo.Step = (int)RACE_STATE.RunCd;
            EventDispatcher.TriggerEvent("StartCountDown");
        }

        /// <summary>
        /// Every racer sets off with the rush its start earned (ms, by racer id), and the race
        /// clock starts.
        /// </summary>
        private void OnRaceStart(MessagePackage mp)
        {
            RaceStart start = RaceStart.Parser.ParseFrom(mp.body);
            raceInfo.Step = (int)RACE_STATE.Run;
            raceInfo.StartTime = start.StartTime;
            // CurTime equals StartTime, so GetRealTime starts at 0 and then counts only local time
            // from the new m_infoTime.
            raceInfo.CurTime = start.StartTime;
            m_infoTime = Time.realtimeSinceStartup;
            foreach (var pair in RaceMgr.GetInstance().GetPlayerController().playerDic)
            {
                // Each racer's rush is looked up in SpeedTime by the same id that keys playerDic.
                pair.Value.StartRun(start.SpeedTime[pair.Key]);
            }
            EventDispatcher.TriggerEvent<float>("StartGame", 0f);
        }

        /// <summary>
        /// Another racer's lane; the player's own lane is its own move.
        /// </summary>
        private void OnRaceChangeRoad(MessagePackage mp)
        {
            NotifyChangeRoad change = NotifyChangeRoad.Parser.ParseFrom(mp.body);
            RacePlayerController controller = RaceMgr.GetInstance().GetPlayerController();
            RacePlayer player;
            // Ids not in playerDic are skipped, and the main role is skipped so its locally made
            // lane change is not applied twice.
            if (controller.playerDic.TryGetValue(change.Pid, out player) && player != controller.mainRole)
            {
                player.ChangeRoad(change.Road);
            }
        }

        /// <summary>
        /// A racer at a question (type 1) changes into its creature when right and is slowed when
        /// wrong; at an obstacle it is stunned.
        /// </summary>
        private void OnRaceCollide(MessagePackage mp)
        {
            NotifyRaceCollide collide = NotifyRaceCollide.Parser.ParseFrom(mp.body);
            // The indexer expects the collision's Pid to be a racer already in playerDic.
            RacePlayer player = RaceMgr.GetInstance().GetPlayerController().playerDic[collide.Pid];
            // Any type other than 1 counts as an obstacle, and Right is not read for it.
            if (collide.Type != 1)
            {
                player.CollideObstacle();
            }
            else if (collide.Right)
            {
                player.Transform();
            }
            else
            {
                player.SlowDown();
            }
        }

        private void OnCommendedResponse(MessagePackage mp)
        {
            // The response body is not read; its arrival alone starts the exit from the game
            // scene.
            TSingleton<ProxyManager>.GetInstance().GetProxyByType<GameProxy>().ExitGameSceneRequest();
        }

        private void __SendGame(GAME_MSG_ID id, Google.Protobuf.IMessage message)
        {
            MessagePackage mp = GetMessagePackage((ushort)id, message);
            EventDispatcher.TriggerEvent(NetworkEventType.SendMessageToGameServereRequest, mp);
        }

        private void __Listen(GAME_MSG_ID id, Action<MessagePackage> handler, bool add)
        {
            // The key is the message id as a number string, the same form the message listeners in
            // the other proxies use.
            string key = Convert.ToUInt16(id).ToString();
            if (add)
            {
                EventDispatcher.AddEventListener<MessagePackage>(key, handler);
            }
            else
            {
                EventDispatcher.RemoveEventListener<MessagePackage>(key, handler);
            }
        }
    }
}
