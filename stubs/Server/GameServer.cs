// Stand-in for the game's game (scene) server: login scene with the common server's ticket, offline-data save, wardrobe, role init info and stars, recharge state (unpaid), sex, age, name, study report, topics' stars and saved practice steps, entering scenes and moving (the scene's other players, chat, mounts and garbage in GameServer.Scene.cs).
using System;
using Account;
using Activity;
using CLIENT;
using COMMON;
using ROLE;
using Scene;

namespace ServerStandIn
{
    public partial class GameServer : FrameServer
    {
        public GameServer(World world) : base(world)
        {
        }

        protected override void Handle(FrameConnection connection, ushort command, byte[] body)
        {
            StandInRole role = connection.Tag as StandInRole;
            GAME_MSG_ID id = (GAME_MSG_ID)command;
            if (id == GAME_MSG_ID.ReqLoginSceneServer)
            {
                LoginScene(connection, ReqLoginScene.Parser.ParseFrom(body));
                return;
            }
            if (id == GAME_MSG_ID.ReqReconnectGame)
            {
                role = m_world.FindSession(ReqReconnectGame.Parser.ParseFrom(body).Session);
                connection.Tag = role;
                CommonResult result = new CommonResult();
                result.Result = role == null ? CommonServer.ErrNoRole : 0;
                connection.Send((ushort)GAME_MSG_ID.ResReconnectGame, result);
                return;
            }
            if (id == GAME_MSG_ID.ReqGameHeartBeat)
            {
                ResHeartBeat beat = new ResHeartBeat();
                beat.Tick = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
                connection.Send((ushort)GAME_MSG_ID.ResGameHeartBeat, beat);
                return;
            }
            if (role == null)
            {
                return;
            }
            switch (id)
            {
                case GAME_MSG_ID.ReqFinishSaveOffline:
                    connection.Send((ushort)GAME_MSG_ID.ResFinishSaveOffline, null);
                    break;
                case GAME_MSG_ID.ReqSaveNewGuid:
                    SaveGuide(connection, role, NewGuidData.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqSaveBottle:
                    SaveBottleCard(connection, role, SaveBottle.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqSaveBottleProgress:
                    SaveBottleProgress(connection, role, BottleProgress.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqGetEveryDayReward:
                    TaskReward(connection, role, TASK.ReqTaskReward.Parser.ParseFrom(body).TaskId);
                    break;
                case GAME_MSG_ID.ReqWatchVideo:
                    AddTaskProgress(connection, role, ConditionTopic);
                    break;
                case GAME_MSG_ID.ReqVisitBiology:
                    AddTaskProgress(connection, role, ConditionCreature);
                    break;
                case GAME_MSG_ID.ReqWardrobe:
                    WARDROBE.ResWardrobe wardrobe = new WARDROBE.ResWardrobe();
                    wardrobe.Roleid = role.Surface.RoleId;
                    foreach (int goodsId in role.Goods)
                    {
                        BACKPACK.Goods goods = new BACKPACK.Goods();
                        goods.GoodsId = goodsId;
                        wardrobe.GoodsInfo.Add(goods);
                    }
                    connection.Send((ushort)GAME_MSG_ID.ResWardrobe, wardrobe);
                    break;
                case GAME_MSG_ID.ReqBuyGoods:
                    BuyGoods(connection, role, WARDROBE.ReqUnlockGoods.Parser.ParseFrom(body).GoodsId);
                    break;
                case GAME_MSG_ID.ReqSaveWardrobe:
                    COMMON.Surface wear = WARDROBE.ReqSaveWardrobe.Parser.ParseFrom(body).RoleInfo;
                    WARDROBE.ResSaveWardrobe saved = new WARDROBE.ResSaveWardrobe();
                    saved.Roleid = role.Surface.RoleId;
                    if (wear != null)
                    {
                        role.Surface.Hair = wear.Hair;
                        role.Surface.Face = wear.Face;
                        role.Surface.Cloth = wear.Cloth;
                        role.Surface.Trousers = wear.Trousers;
                        role.Surface.Shoes = wear.Shoes;
                        SendOthers(connection, GAME_MSG_ID.NotifyChangeCloth, role.Surface);
                    }
                    connection.Send((ushort)GAME_MSG_ID.ResSaveWardrobe, saved);
                    break;
                case GAME_MSG_ID.ReqGetMasksInfo:
                    connection.Send((ushort)GAME_MSG_ID.ResGetMasksInfo, new MaskInfo());
                    break;
                case GAME_MSG_ID.ReqGetVipActive:
                    connection.Send((ushort)GAME_MSG_ID.ResGetVipActive, new VipActive());
                    break;
                case GAME_MSG_ID.ReqCheckActivityOpen:
                    ResCheckActivity check = new ResCheckActivity();
                    check.Id = ReqCheckActivity.Parser.ParseFrom(body).Id;
                    connection.Send((ushort)GAME_MSG_ID.ResCheckActivityOpen, check);
                    break;
                case GAME_MSG_ID.ReqRechargeId:
                    SendRecharge(connection);
                    break;
                case GAME_MSG_ID.ReqEnterScene:
                    EnterScene(connection, role, ReqEnterScene.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqStopMove:
                    ReqStopMove stop = ReqStopMove.Parser.ParseFrom(body);
                    role.Pos = stop.Pos ?? role.Pos;
                    role.Direction = stop.Direction ?? role.Direction;
                    connection.Send((ushort)GAME_MSG_ID.ResStopMove, null);
                    RelayStop(connection, role);
                    break;
                case GAME_MSG_ID.ReqJumpToPos:
                    JumpToPos jump = JumpToPos.Parser.ParseFrom(body);
                    role.Pos = jump.Pos ?? role.Pos;
                    role.Direction = jump.Direction ?? role.Direction;
                    connection.Send((ushort)GAME_MSG_ID.ResJumpToPos, jump);
                    RelayJump(connection, role);
                    break;
                case GAME_MSG_ID.ReqMoveAtPath:
                    MovePath path = MovePath.Parser.ParseFrom(body);
                    if (path.Pos.Count > 0)
                    {
                        role.Pos = path.Pos[path.Pos.Count - 1];
                    }
                    connection.Send((ushort)GAME_MSG_ID.ResMoveAtPath, new CommonResult());
                    RelayMove(connection, role, path);
                    break;
                case GAME_MSG_ID.ReqChangeSex:
                    role.Surface.Job = Surface.Parser.ParseFrom(body).Job;
                    connection.Send((ushort)GAME_MSG_ID.ResChangeSex, new CommonResult());
                    break;
                case GAME_MSG_ID.ReqChangeAge:
                    role.Surface.Age = Surface.Parser.ParseFrom(body).Age;
                    connection.Send((ushort)GAME_MSG_ID.ResChangeAge, new CommonResult());
                    break;
                case GAME_MSG_ID.ReqChangeName:
                    ChangeName(connection, role, ROLE.ChangeName.Parser.ParseFrom(body).Name);
                    break;
                case GAME_MSG_ID.ReqGetStudyReportV2:
                    connection.Send((ushort)GAME_MSG_ID.ResGetStudyReportV2, StudyReport(role));
                    break;
                case GAME_MSG_ID.ReqCompleteWord:
                    foreach (uint word in IntList.Parser.ParseFrom(body).Id)
                    {
                        if (!role.Words.Contains(word))
                        {
                            role.Words.Add(word);
                        }
                    }
                    connection.Send((ushort)GAME_MSG_ID.ResCompleteWord, null);
                    break;
                case GAME_MSG_ID.ReqEnterTopic:
                    EnterTopic(connection, role, (uint)ResTopicMainData.Parser.ParseFrom(body).TopicId);
                    break;
                case GAME_MSG_ID.ReqSettlementTopic:
                    SettleTopic(connection, role, TopicSettlement.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqSaveTopic:
                    SaveTopics(connection, role, SaveTopic.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqSceneLoadingFinish:
                    SceneLoaded(connection, role);
                    break;
                case GAME_MSG_ID.ReqExitFb:
                    ExitMatch(connection, role);
                    break;
                case GAME_MSG_ID.ReqRaceChangeRoad:
                    ChangeLane(role, RACE.ChangeRoad.Parser.ParseFrom(body).Road);
                    break;
                case GAME_MSG_ID.ReqRaceChoseSpeed:
                    ChoseGap(role, RACE.ChoseGap.Parser.ParseFrom(body).Range);
                    break;
                case GAME_MSG_ID.ReqGetRaceInfo:
                    SendRaceInfo(connection, role);
                    break;
                case GAME_MSG_ID.ReqCommendedRace:
                    connection.Send((ushort)GAME_MSG_ID.ResCommendedRace, null);
                    break;
                case GAME_MSG_ID.ReqAnswerQuestion:
                case GAME_MSG_ID.ReqAnswerQuestionB:
                    PlayerAnswer(role, QUESTION.ReqAnswer.Parser.ParseFrom(body).Answer);
                    break;
                case GAME_MSG_ID.ReqCompleteTopicStep:
                    connection.Send((ushort)GAME_MSG_ID.ResCompleteTopicStep, TopicStar.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.NotifyBackToMainPage:
                    LeaveScene(connection);
                    break;
                case GAME_MSG_ID.ReqChangeBody:
                    ChangeBody(connection, role, ReqChangeBody.Parser.ParseFrom(body).Fish, GAME_MSG_ID.NotifyChangeBody);
                    break;
                case GAME_MSG_ID.ReqRemoveChangeBody:
                    ChangeBody(connection, role, 0, GAME_MSG_ID.NotifyRemoveChangeBody);
                    break;
                case GAME_MSG_ID.ReqChat:
                    Chat(connection, role, RELATION.ReqChat.Parser.ParseFrom(body).Content);
                    break;
                case GAME_MSG_ID.ReqBuyMount:
                    BuyMount(connection, role, MountAction.Parser.ParseFrom(body).Mountid);
                    break;
                case GAME_MSG_ID.ReqMountUp:
                    MountUp(connection, role, MountAction.Parser.ParseFrom(body).Mountid);
                    break;
                case GAME_MSG_ID.ReqMountDown:
                    MountDown(connection, role);
                    break;
                case GAME_MSG_ID.ReqAddGarbage:
                    AddGarbage(connection, role, BACKPACK.ReqAddGarbage.Parser.ParseFrom(body));
                    break;
                case GAME_MSG_ID.ReqClearGarbage:
                    ClearGarbage(connection, role);
                    break;
                default:
                    Console.Error.WriteLine("game server stand-in: no reply for " + id);
                    break;
            }
        }

        /// <summary>
        /// Only a ticket the common server gave out lets a role in; a wrong one gets the error
        /// notice and nothing else.
        /// </summary>
        private void LoginScene(FrameConnection connection, ReqLoginScene req)
        {
            StandInRole role = m_world.FindSession(req.Session);
            if (role == null)
            {
                ErrorCode error = new ErrorCode();
                error.Code = CommonServer.ErrNoRole;
                connection.Send((ushort)COMMON_MSG_ID.NotifyErrorCode, error);
                return;
            }
            connection.Tag = role;
            connection.Send((ushort)GAME_MSG_ID.ResLoginSceneServer, new CommonResult());
            RoleInitInfo init = new RoleInitInfo();
            init.Mount = RentedMount(role);
            connection.Send((ushort)GAME_MSG_ID.NotifyRoleInitInfo, init);
            SendStar(connection, role);
            SendRecharge(connection);
            SendRoleProgress(connection, role);
        }

        /// <summary>
        /// Billing answers unpaid: no recharge ids, VIP type 0.
        /// </summary>
        private void SendRecharge(FrameConnection connection)
        {
            connection.Send((ushort)GAME_MSG_ID.NotifyRechargeId, new RechargeInfo());
        }

        /// <summary>
        /// The role's study report: the days it logged in, the topics it has settled games in, the
        /// races it has run and the words it has unlocked.
        /// </summary>
        private static StudyReportV2 StudyReport(StandInRole role)
        {
            StudyReportV2 report = new StudyReportV2();
            report.LearnDay = (ulong)role.LoginDays.Count;
            System.Collections.Generic.HashSet<string> topics = new System.Collections.Generic.HashSet<string>();
            foreach (string key in role.TopicStars.Keys)
            {
                topics.Add(key.Split('/')[0]);
            }
            report.TopicPractice = (ulong)topics.Count;
            report.RaceNum = (uint)role.Races;
            report.Words = (uint)role.Words.Count;
            return report;
        }

        /// <summary>
        /// A topic's games with the best stars the role has settled in them.
        /// </summary>
        private void EnterTopic(FrameConnection connection, StandInRole role, uint topicId)
        {
            RspTopicMainData res = new RspTopicMainData();
            foreach (var pair in role.TopicStars)
            {
                string[] key = pair.Key.Split('/');
                if (key[0] == topicId.ToString())
                {
                    res.StarData.Add(new TopicStar { TopicId = topicId, GameId = uint.Parse(key[1]), Star = pair.Value });
                }
            }
            connection.Send((ushort)GAME_MSG_ID.NotifyEnterTopic, res);
        }

        private void SettleTopic(FrameConnection connection, StandInRole role, TopicSettlement req)
        {
            string key = req.TopicId + "/" + req.GameId;
            role.TopicStars.TryGetValue(key, out uint best);
            role.TopicStars[key] = Math.Max(best, req.Star);
            role.Star += (int)req.Star;
            connection.Send((ushort)GAME_MSG_ID.ResSettlementTopic, req);
        }

        /// <summary>
        /// Each saved practice step keeps its best stars; the reply names the saves by their times.
        /// </summary>
        private void SaveTopics(FrameConnection connection, StandInRole role, SaveTopic req)
        {
            ResSaveTopic res = new ResSaveTopic();
            foreach (Topic topic in req.Topic)
            {
                string key = topic.TopicId + "/" + topic.PractiseStep;
                role.TopicSteps.TryGetValue(key, out uint best);
                role.TopicSteps[key] = Math.Max(best, topic.Star);
                res.Datetime.Add(topic.Datetime);
            }
            connection.Send((ushort)GAME_MSG_ID.ResSaveTopic, res);
        }

        private void EnterScene(FrameConnection connection, StandInRole role, ReqEnterScene req)
        {
            ResEnterScene res = new ResEnterScene();
            res.Fish = req.Fish;
            connection.Send((ushort)GAME_MSG_ID.ResEnterScene, res);
            LeaveScene(connection);
            role.Scene = req.SceneId;
            role.Fish = req.Fish;
            ChangeScene change = new ChangeScene();
            change.SceneId = req.SceneId;
            change.Pos = role.Pos;
            change.Direction = role.Direction;
            connection.Send((ushort)GAME_MSG_ID.NotifyEnterScene, change);
            EnterOcean(connection, role, req.SceneId);
        }

        /// <summary>
        /// Buying a piece of clothing at its shop price: it stays the role's; asking twice or
        /// without the price is an error.
        /// </summary>
        private void BuyGoods(FrameConnection connection, StandInRole role, int goodsId)
        {
            WARDROBE.ResBuyGoods res = new WARDROBE.ResBuyGoods();
            res.Roleid = role.Surface.RoleId;
            res.GoodsInfo = new BACKPACK.Goods();
            res.GoodsInfo.GoodsId = goodsId;
            if (role.Goods.Contains(goodsId))
            {
                res.Result = CommonServer.ErrAlreadyOwned;
            }
            else
            {
                res.Result = Pay(role, ShopRow(goodsId));
            }
            if (res.Result == 0)
            {
                role.Goods.Add(goodsId);
                SendStar(connection, role);
            }
            connection.Send((ushort)GAME_MSG_ID.ResBuyGoods, res);
        }

        private void ChangeName(FrameConnection connection, StandInRole role, string name)
        {
            ResChangeName res = new ResChangeName();
            res.Name = name;
            if (string.IsNullOrEmpty(name) || m_world.NameTaken(name))
            {
                res.Ret = (int)CREATE_ROLE_RESULT_TYPE.Name;
            }
            else
            {
                role.Surface.Name = name;
            }
            connection.Send((ushort)GAME_MSG_ID.ResChangeName, res);
        }
    }
}
