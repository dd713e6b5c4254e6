/*
 * Numeric message identifiers for the game protocol, grouped by feature: scene entry and movement,
 * Fb play, question rounds, reconnect and heartbeat, racing, character profile, backpack and
 * wardrobe, mounts, chat, daily tasks, topics and recharge activities. Most features use a Req/Res
 * pair on consecutive numbers, and some add a Notify value. Each member carries a Google.Protobuf
 * OriginalName attribute that keeps the upper-case proto spelling next to the C# name. The number,
 * not the member name or its place in the list, identifies a message, so changing a number changes
 * which message a value stands for.
 */
namespace CLIENT
{
  /// <summary>
  /// Every value is set explicitly and every number is distinct, so reordering lines changes
  /// nothing, while editing or reusing a number does. Gaps such as 14, 25, 68 and 103 are
  /// unassigned. C# lets any integer be cast to this enum, so a switch over received values reaches
  /// its default branch for an unassigned number such as 14.
  /// </summary>
  public enum GAME_MSG_ID {
    /// <summary>
    /// Zero is the proto3 default, so an unset field of this type reads back as ReqNoUse rather
    /// than as a real request.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_NO_USE")] ReqNoUse = 0,
    /// <summary>
    ///场景相关
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_GATE_IP")] ReqGetGateIp = 1,
    /// <summary>
    /// Request and reply sit on consecutive numbers: ReqGetGateIp is 1 and ResGetGateIp is 2, and
    /// numbers 3 to 10 are unassigned.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_GATE_IP")] ResGetGateIp = 2,
    /// <summary>
    /// ReqEnterScene 11 is answered by ResEnterScene 12, but the matching Notify value is 28, not
    /// 13.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ENTER_SCENE")] ReqEnterScene = 11,
    [global::Google.Protobuf.Reflection.OriginalName("RES_ENTER_SCENE")] ResEnterScene = 12,
    /// <summary>
    /// NotifyEnterScene is declared here but numbered 28. Deriving a Notify id as request plus 2
    /// would give 13, which is ReqSceneLoadingFinish.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ENTER_SCENE")] NotifyEnterScene = 28,
    /// <summary>
    /// ReqSceneLoadingFinish 13 and ReqFirstTimeEnterScene 15 have no Res counterpart in this enum,
    /// and 14 is unused.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SCENE_LOADING_FINISH")] ReqSceneLoadingFinish = 13,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_FIRST_TIME_ENTER_SCENE")] ReqFirstTimeEnterScene = 15,
    /// <summary>
    /// The into-view values 16 and 17 exist only as Notify values, with no request.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_PLAYER_INTO_VIEW")] NotifyPlayerIntoView = 16,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_NPC_INTO_VIEW")] NotifyNpcIntoView = 17,
    /// <summary>
    /// Movement follows a triple of Req n, Res n+1, Notify n+2, as in 18, 19, 20 for start move and
    /// 21, 22, 23 for stop move.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_START_MOVE")] ReqStartMove = 18,
    [global::Google.Protobuf.Reflection.OriginalName("RES_START_MOVE")] ResStartMove = 19,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_PLAYER_START_MOVE")] NotifyPlayerStartMove = 20,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_STOP_MOVE")] ReqStopMove = 21,
    [global::Google.Protobuf.Reflection.OriginalName("RES_STOP_MOVE")] ResStopMove = 22,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_PLAYER_STOP_MOVE")] NotifyPlayerStopMove = 23,
    /// <summary>
    /// NotifyNpcMove is 24, and 25 is left unassigned before the leave-view values 26 and 27.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_NPC_MOVE")] NotifyNpcMove = 24,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_PLAYER_LEAVE_VIEW")] NotifyPlayerLeaveView = 26,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_NPC_LEAVE_VIEW")] NotifyNpcLeaveView = 27,
    /// <summary>
    /// ReqTestView 29 takes the number after NotifyEnterScene 28 and has no reply value.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_TEST_VIEW")] ReqTestView = 29,
    /// <summary>
    /// Path movement and jumping repeat the Req, Res, Notify triple at 30/31/32 and 33/34/35.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_MOVE_AT_PATH")] ReqMoveAtPath = 30,
    [global::Google.Protobuf.Reflection.OriginalName("RES_MOVE_AT_PATH")] ResMoveAtPath = 31,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_PLAYER_MOVE_AT_PATH")] NotifyPlayerMoveAtPath = 32,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_JUMP_TO_POS")] ReqJumpToPos = 33,
    [global::Google.Protobuf.Reflection.OriginalName("RES_JUMP_TO_POS")] ResJumpToPos = 34,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_JUMP_TO_POS")] NotifyJumpToPos = 35,
    /// <summary>
    /// Transfer and loading-scene entry are plain pairs at 36/37 and 38/39 with no Notify value.
    /// NotifyBackToMainPage 40 stands alone.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_TRANSFER")] ReqTransfer = 36,
    [global::Google.Protobuf.Reflection.OriginalName("RES_TRANSFER")] ResTransfer = 37,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ENTER_LOADING_SCENE")] ReqEnterLoadingScene = 38,
    [global::Google.Protobuf.Reflection.OriginalName("RES_ENTER_LOADING_SCENE")] ResEnterLoadingScene = 39,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_BACK_TO_MAIN_PAGE")] NotifyBackToMainPage = 40,
    /// <summary>
    ///副本相关
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ENTER_FB")] ReqEnterFb = 51,
    /// <summary>
    /// Fb entry and exit each use a Req/Res pair, 51/52 and 53/54. Numbers 55 to 62 are unassigned.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_ENTER_FB")] ResEnterFb = 52,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_EXIT_FB")] ReqExitFb = 53,
    [global::Google.Protobuf.Reflection.OriginalName("RES_EXIT_FB")] ResExitFb = 54,
    /// <summary>
    /// 副本 难度A 问题PK
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_INFO")] NotifyQuestionInfo = 63,
    /// <summary>
    /// This question block runs from 63 to 73 but skips 68, between NotifyQuestionShowAnswer 67 and
    /// NotifyQuestionFbSettle 69.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_SEND_QUESTION")] NotifySendQuestion = 64,
    /// <summary>
    /// ReqAnswerQuestion 65 has no Res value. NotifyAnswerQuestion 66 is the only value that
    /// follows it.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ANSWER_QUESTION")] ReqAnswerQuestion = 65,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ANSWER_QUESTION")] NotifyAnswerQuestion = 66,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_SHOW_ANSWER")] NotifyQuestionShowAnswer = 67,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_FB_SETTLE")] NotifyQuestionFbSettle = 69,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_BOSS_ANGRY")] NotifyQuestionBossAngry = 70,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_ANSWER_START")] NotifyQuestionAnswerStart = 71,
    /// <summary>
    /// ReqCommendedQuestion 72 and ResCommendedQuestion 73 are the only Req/Res pair in this block.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMMENDED_QUESTION")] ReqCommendedQuestion = 72,
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMMENDED_QUESTION")] ResCommendedQuestion = 73,
    /// <summary>
    ///重连游戏服
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_RECONNECT_GAME")] ReqReconnectGame = 96,
    /// <summary>
    /// Reconnect is the pair 96/97, after a gap from 74 to 95.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_RECONNECT_GAME")] ResReconnectGame = 97,
    /// <summary>
    ///心跳    
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GAME_HEART_BEAT")] ReqGameHeartBeat = 98,
    /// <summary>
    /// The heartbeat reply is 99, one above its request 98.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_GAME_HEART_BEAT")] ResGameHeartBeat = 99,
    /// <summary>
    ///海洋公园 寻找特殊生物     1赛马
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_INIT_INFO")] NotifyRaceInitInfo = 100,
    /// <summary>
    /// The race block starts at NotifyRaceInitInfo 100 and runs to 116, skipping 103 between
    /// NotifyRaceChangeRoad 102 and NotifyRaceSettle 104.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_RACE_CHANGE_ROAD")] ReqRaceChangeRoad = 101,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_CHANGE_ROAD")] NotifyRaceChangeRoad = 102,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_SETTLE")] NotifyRaceSettle = 104,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_RANK")] NotifyRaceRank = 105,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_START")] NotifyRaceStart = 106,
    /// <summary>
    /// ReqRaceCollide 107 is followed by NotifyRaceCollide 108 rather than by a Res value.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_RACE_COLLIDE")] ReqRaceCollide = 107,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_COLLIDE")] NotifyRaceCollide = 108,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_REMOVE_STATE")] NotifyRaceRemoveState = 109,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_CD")] NotifyRaceCd = 110,
    /// <summary>
    /// ReqRaceChoseSpeed 111 has no reply value, and NotifyMsTime 112 follows it directly.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_RACE_CHOSE_SPEED")] ReqRaceChoseSpeed = 111,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_MS_TIME")] NotifyMsTime = 112,
    /// <summary>
    /// The Req/Res pattern resumes at 113/114 and 115/116.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMMENDED_RACE")] ReqCommendedRace = 113,
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMMENDED_RACE")] ResCommendedRace = 114,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_RACE_INFO")] ReqGetRaceInfo = 115,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_RACE_INFO")] ResGetRaceInfo = 116,
    /// <summary>
    ///玩家操作
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CONTROL_RACE")] ReqControlRace = 117,
    /// <summary>
    /// ResControlRace 118 is the last race number. The next block starts at 151.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_CONTROL_RACE")] ResControlRace = 118,
    /// <summary>
    ///场景
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_LOGIN_SCENE_SERVER")] ReqLoginSceneServer = 151,
    /// <summary>
    /// Scene server login is the pair 151/152. Body change and its removal go from Req straight to
    /// Notify, at 153/154 and 155/156, with no Res value.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_LOGIN_SCENE_SERVER")] ResLoginSceneServer = 152,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHANGE_BODY")] ReqChangeBody = 153,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHANGE_BODY")] NotifyChangeBody = 154,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_REMOVE_CHANGE_BODY")] ReqRemoveChangeBody = 155,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_REMOVE_CHANGE_BODY")] NotifyRemoveChangeBody = 156,
    /// <summary>
    ///角色
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHANGE_NAME")] ReqChangeName = 166,
    /// <summary>
    /// Name change has all three forms at 166, 167 and 168. Number 169 is unassigned before the
    /// language pair 170/171.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_CHANGE_NAME")] ResChangeName = 167,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHANGE_NAME")] NotifyChangeName = 168,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SET_LANGUAGE")] ReqSetLanguage = 170,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SET_LANGUAGE")] ResSetLanguage = 171,
    /// <summary>
    /// NotifyRaceStar 175 and NotifyQuestionNum 176 are numbered inside this block, far from the
    /// race and question numbers. Numbers 172 to 174 and 177 are unassigned.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RACE_STAR")] NotifyRaceStar = 175,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_NUM")] NotifyQuestionNum = 176,
    /// <summary>
    /// Coin, experience and level updates are the consecutive Notify values 178, 179 and 180.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_UPDATE_COIN")] NotifyUpdateCoin = 178,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_UPDATE_EXP")] NotifyUpdateExp = 179,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_UPDATE_LEVEL")] NotifyUpdateLevel = 180,
    /// <summary>
    /// The V2 study report pair 181/182 is numbered below the pair without a suffix, 183/184, so
    /// numeric order does not follow the V2 suffix.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_STUDY_REPORT_V2")] ReqGetStudyReportV2 = 181,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_STUDY_REPORT_V2")] ResGetStudyReportV2 = 182,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_STUDY_REPORT")] ReqGetStudyReport = 183,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_STUDY_REPORT")] ResGetStudyReport = 184,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_FINISH_SAVE_OFFLINE")] ReqFinishSaveOffline = 185,
    [global::Google.Protobuf.Reflection.OriginalName("RES_FINISH_SAVE_OFFLINE")] ResFinishSaveOffline = 186,
    /// <summary>
    /// NotifyRechargeId 187 is numbered before its request ReqRechargeId 188, the reverse of the
    /// usual Req-first order.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RECHARGE_ID")] NotifyRechargeId = 187,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_RECHARGE_ID")] ReqRechargeId = 188,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ROLE_INIT_INFO")] NotifyRoleInitInfo = 189,
    /// <summary>
    /// Sex and age changes each use a full Req, Res, Notify triple, at 190 to 192 and 193 to 195.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHANGE_SEX")] ReqChangeSex = 190,
    [global::Google.Protobuf.Reflection.OriginalName("RES_CHANGE_SEX")] ResChangeSex = 191,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHANGE_SEX")] NotifyChangeSex = 192,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHANGE_AGE")] ReqChangeAge = 193,
    [global::Google.Protobuf.Reflection.OriginalName("RES_CHANGE_AGE")] ResChangeAge = 194,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHANGE_AGE")] NotifyChangeAge = 195,
    /// <summary>
    ///新的 话题 数据 
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_UPDATE_TOPIC")] NotifyUpdateTopic = 220,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SAVE_TOPIC")] ReqSaveTopic = 221,
    /// <summary>
    /// ResSaveTopic is 219, below both NotifyUpdateTopic 220 and ReqSaveTopic 221. In this block a
    /// reply id cannot be found as request plus 1.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_SAVE_TOPIC")] ResSaveTopic = 219,
    /// <summary>
    ///漂流瓶
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_UPDATE_BOTTLE")] NotifyUpdateBottle = 223,
    /// <summary>
    /// The bottle values run Notify, Req, Res at 223, 224 and 225, and 222 is unassigned.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SAVE_BOTTLE")] ReqSaveBottle = 224,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SAVE_BOTTLE")] ResSaveBottle = 225,
    /// <summary>
    ///背包
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_LOAD_BACKPACK")] ReqLoadBackpack = 226,
    [global::Google.Protobuf.Reflection.OriginalName("RES_LOAD_BACKPACK")] ResLoadBackpack = 227,
    /// <summary>
    /// Backpack and wardrobe messages continue in Req/Res pairs from 226 to 237, and
    /// NotifyChangeCloth 238 ends the block.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_MODIFY_GOODS")] ReqModifyGoods = 228,
    [global::Google.Protobuf.Reflection.OriginalName("RES_MODIFY_GOODS")] ResModifyGoods = 229,
    /// <summary>
    /// The GM command pair 230/231 is numbered inside the backpack range.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GM_COMMAND")] ReqGmCommand = 230,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GM_COMMAND")] ResGmCommand = 231,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_WARDROBE")] ReqWardrobe = 232,
    [global::Google.Protobuf.Reflection.OriginalName("RES_WARDROBE")] ResWardrobe = 233,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_BUY_GOODS")] ReqBuyGoods = 234,
    [global::Google.Protobuf.Reflection.OriginalName("RES_BUY_GOODS")] ResBuyGoods = 235,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SAVE_WARDROBE")] ReqSaveWardrobe = 236,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SAVE_WARDROBE")] ResSaveWardrobe = 237,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHANGE_CLOTH")] NotifyChangeCloth = 238,
    /// <summary>
    ///guid
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_NEW_GUID_INFO")] NotifyNewGuidInfo = 250,
    /// <summary>
    /// These values run in Notify, Req, Res order at 250, 251 and 252.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SAVE_NEW_GUID")] ReqSaveNewGuid = 251,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SAVE_NEW_GUID")] ResSaveNewGuid = 252,
    /// <summary>
    ///垃圾
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ADD_GARBAGE")] ReqAddGarbage = 260,
    /// <summary>
    /// Garbage add and clear are the pairs 260/261 and 262/263. NotifyAddGarbage 264 comes after
    /// the clear pair, not straight after the add pair.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_ADD_GARBAGE")] ResAddGarbage = 261,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CLEAR_GARBAGE")] ReqClearGarbage = 262,
    [global::Google.Protobuf.Reflection.OriginalName("RES_CLEAR_GARBAGE")] ResClearGarbage = 263,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ADD_GARBAGE")] NotifyAddGarbage = 264,
    /// <summary>
    /// 坐骑
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_MOUNT_UP")] ReqMountUp = 265,
    /// <summary>
    /// Mounting up and down each use Req, Res, Notify, at 265 to 267 and 268 to 270. Buying a mount
    /// is the pair 271/272, and NotifyMountTimeout is 273.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_MOUNT_UP")] ResMountUp = 266,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_MOUNT_UP")] NotifyMountUp = 267,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_MOUNT_DOWN")] ReqMountDown = 268,
    [global::Google.Protobuf.Reflection.OriginalName("RES_MOUNT_DOWN")] ResMountDown = 269,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_MOUNT_DOWN")] NotifyMountDown = 270,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_BUY_MOUNT")] ReqBuyMount = 271,
    [global::Google.Protobuf.Reflection.OriginalName("RES_BUY_MOUNT")] ResBuyMount = 272,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_MOUNT_TIMEOUT")] NotifyMountTimeout = 273,
    /// <summary>
    /// 气球
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_UP_BALLOON")] ReqUpBalloon = 274,
    /// <summary>
    /// The balloon pairs follow straight on from the mount numbers at 274 to 277, and
    /// NotifyMountInfo 278 comes after them.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_UP_BALLOON")] ResUpBalloon = 275,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_DOWN_BALLOON")] ReqDownBalloon = 276,
    [global::Google.Protobuf.Reflection.OriginalName("RES_DOWN_BALLOON")] ResDownBalloon = 277,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_MOUNT_INFO")] NotifyMountInfo = 278,
    /// <summary>
    /// Chat jumps from 278 to 285. ReqChat, ResChat and NotifyChat are 285 to 287, and the two
    /// Emotinon notifies are 288 and 289.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHAT")] ReqChat = 285,
    [global::Google.Protobuf.Reflection.OriginalName("RES_CHAT")] ResChat = 286,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_CHAT")] NotifyChat = 287,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ALL_CHAT_EMOTINON")] NotifyAllChatEmotinon = 288,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ADD_CHAT_EMOTINON")] NotifyAddChatEmotinon = 289,
    /// <summary>
    /// 面具
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_MASKS")] ReqGetMasks = 295,
    /// <summary>
    /// The mask requests are the pairs 295/296 and 297/298.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_MASKS")] ResGetMasks = 296,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_MASKS_INFO")] ReqGetMasksInfo = 297,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_MASKS_INFO")] ResGetMasksInfo = 298,
    /// <summary>
    /// 活动
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CHECK_ACTIVITY_OPEN")] ReqCheckActivityOpen = 299,
    /// <summary>
    /// The activity check is the single pair 299/300.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_CHECK_ACTIVITY_OPEN")] ResCheckActivityOpen = 300,
    /// <summary>
    ///每日任务
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_EVERY_DAY_ONE_TASK")] NotifyEveryDayOneTask = 309,
    /// <summary>
    /// The daily task notifies are 309 and 310, and the reward claim is the pair 311/312.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_EVERY_DAY_ALL_TASKS")] NotifyEveryDayAllTasks = 310,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_EVERY_DAY_REWARD")] ReqGetEveryDayReward = 311,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_EVERY_DAY_REWARD")] ResGetEveryDayReward = 312,
    /// <summary>
    /// 其他
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_VISIT_BIOLOGY")] ReqVisitBiology = 313,
    /// <summary>
    /// Numbers 313 to 315 are requests with no reply value in this enum.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_OPEN_WARDROBE")] ReqOpenWardrobe = 314,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_WATCH_VIDEO")] ReqWatchVideo = 315,
    /// <summary>
    /// 海底世界 picture_room
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_BOTTLE_PROGRESS")] NotifyBottleProgress = 400,
    /// <summary>
    /// This block restarts numbering at 400 with Notify, Req, Res for bottle progress.
    /// NotifyRechargeUrl 403 shares the block.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SAVE_BOTTLE_PROGRESS")] ReqSaveBottleProgress = 401,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SAVE_BOTTLE_PROGRESS")] ResSaveBottleProgress = 402,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_RECHARGE_URL")] NotifyRechargeUrl = 403,
    /// <summary>
    /// 副本 难度B 问题PK
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_INFO_B")] NotifyQuestionInfoB = 404,
    /// <summary>
    /// The B question set matches the A set at 63 to 73 member for member. B uses ten consecutive
    /// numbers, 404 to 413, while A skips 68, so the gap between matching ids is not constant.
    /// NotifyQuestionInfo 63 maps to 404 (+341), but NotifyQuestionFbSettle 69 maps to 409 (+340).
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_SEND_QUESTION_B")] NotifySendQuestionB = 405,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ANSWER_QUESTION_B")] ReqAnswerQuestionB = 406,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ANSWER_QUESTION_B")] NotifyAnswerQuestionB = 407,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_SHOW_ANSWER_B")] NotifyQuestionShowAnswerB = 408,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_FB_SETTLE_B")] NotifyQuestionFbSettleB = 409,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_BOSS_ANGRY_B")] NotifyQuestionBossAngryB = 410,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_QUESTION_ANSWER_START_B")] NotifyQuestionAnswerStartB = 411,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMMENDED_QUESTION_B")] ReqCommendedQuestionB = 412,
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMMENDED_QUESTION_B")] ResCommendedQuestionB = 413,
    /// <summary>
    ///话题
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ENTER_TOPIC")] ReqEnterTopic = 424,
    /// <summary>
    /// Topic entry pairs ReqEnterTopic 424 with NotifyEnterTopic 425. Settlement is a Req/Res pair
    /// at 426/427, and NotifyAllTopic 428 ends the block.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ENTER_TOPIC")] NotifyEnterTopic = 425,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_SETTLEMENT_TOPIC")] ReqSettlementTopic = 426,
    [global::Google.Protobuf.Reflection.OriginalName("RES_SETTLEMENT_TOPIC")] ResSettlementTopic = 427,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ALL_TOPIC")] NotifyAllTopic = 428,
    /// <summary>
    /// 杰克竞技场 
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_TV_PICTURE")] ReqTvPicture = 436,
    /// <summary>
    /// The TV picture request and reply are 436 and 437.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_TV_PICTURE")] ResTvPicture = 437,
    /// <summary>
    /// 充值活动
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_VIP_ACTIVE")] ReqGetVipActive = 440,
    /// <summary>
    /// The recharge activity block runs from 440 to 449 mostly in Req/Res pairs. ReqAddVipActiveHit
    /// 444 and NotifyNewPlayerActive 445 have no partner value.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_VIP_ACTIVE")] ResGetVipActive = 441,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_VIP_ACTIVE_AWARD")] ReqGetVipActiveAward = 442,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_VIP_ACTIVE_AWARD")] ResGetVipActiveAward = 443,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_ADD_VIP_ACTIVE_HIT")] ReqAddVipActiveHit = 444,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_NEW_PLAYER_ACTIVE")] NotifyNewPlayerActive = 445,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_GET_RECHARGE_ACTIVE_AWARD")] ReqGetRechargeActiveAward = 446,
    [global::Google.Protobuf.Reflection.OriginalName("RES_GET_RECHARGE_ACTIVE_AWARD")] ResGetRechargeActiveAward = 447,
    /// <summary>
    /// The cancel pair 448/449 closes the recharge block, and 450 to 469 are unassigned.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_CANCLE_RECHARGE")] ReqCancleRecharge = 448,
    [global::Google.Protobuf.Reflection.OriginalName("RES_CANCLE_RECHARGE")] ResCancleRecharge = 449,
    /// <summary>
    ///新话题
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMPLETE_TOPIC_STEP")] ReqCompleteTopicStep = 470,
    /// <summary>
    /// The last block pairs each Req with a Res at 470/471, 472/473 and 474/475. NotifyAllTopicStep
    /// 476 is the highest id in the enum.
    /// </summary>
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMPLETE_TOPIC_STEP")] ResCompleteTopicStep = 471,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMPLETE_VIEW_CREATURE")] ReqCompleteViewCreature = 472,
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMPLETE_VIEW_CREATURE")] ResCompleteViewCreature = 473,
    [global::Google.Protobuf.Reflection.OriginalName("REQ_COMPLETE_WORD")] ReqCompleteWord = 474,
    [global::Google.Protobuf.Reflection.OriginalName("RES_COMPLETE_WORD")] ResCompleteWord = 475,
    [global::Google.Protobuf.Reflection.OriginalName("NOTIFY_ALL_TOPIC_STEP")] NotifyAllTopicStep = 476,
  }
}
