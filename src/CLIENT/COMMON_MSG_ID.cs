#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace CLIENT {

  #region Enums
  /// <summary>
  /// Backed by int, so any number read off the wire converts to this type even if no member matches
  /// it. A switch over these values needs a default branch, and numbers here must stay unchanged
  /// once peers rely on them.
  /// </summary>
  public enum COMMON_MSG_ID {
    /// <summary>
    /// Zero is the enum's default, so a message field of this type that was never set reads back as
    /// this member rather than as any real request.
    /// </summary>
    [pbr::OriginalName("REQ_LOBBY_NO_USE")] ReqLobbyNoUse = 0,
    /// <summary>
    /// Identifiers start at 3001. As an example of the pairing rule, ReqLoginRole is 3009 and
    /// ResLoginRole is 3010.
    /// </summary>
    [pbr::OriginalName("REQ_GAEM_IP_PORT")] ReqGaemIpPort = 3001,
    [pbr::OriginalName("RES_GAEM_IP_PORT")] ResGaemIpPort = 3002,
    [pbr::OriginalName("REQ_ROLE_LIST")] ReqRoleList = 3003,
    [pbr::OriginalName("RES_ROLE_LIST")] ResRoleList = 3004,
    [pbr::OriginalName("REQ_LOGIN_ACCOUNT")] ReqLoginAccount = 3005,
    [pbr::OriginalName("RES_LOGIN_ACCOUNT")] ResLoginAccount = 3006,
    [pbr::OriginalName("REQ_CREATE_ROLE")] ReqCreateRole = 3007,
    [pbr::OriginalName("RES_CREATE_ROLE")] ResCreateRole = 3008,
    [pbr::OriginalName("REQ_LOGIN_ROLE")] ReqLoginRole = 3009,
    [pbr::OriginalName("RES_LOGIN_ROLE")] ResLoginRole = 3010,
    /// <summary>
    /// Notifications have no paired request and take the next free number. After 3016 the requests
    /// continue on odd numbers again, and after 3037 they move to even numbers, so parity does not
    /// tell a request from a response.
    /// </summary>
    [pbr::OriginalName("NOTIFY_SCENE_SERVER_ADDR")] NotifySceneServerAddr = 3011,
    [pbr::OriginalName("REQ_CREATE_TEMP_ACCOUNT")] ReqCreateTempAccount = 3012,
    [pbr::OriginalName("RES_CREATE_TEMP_ACCOUNT")] ResCreateTempAccount = 3013,
    [pbr::OriginalName("REQ_RANDOM_NAME")] ReqRandomName = 3014,
    [pbr::OriginalName("RES_RANDOM_NAME")] ResRandomName = 3015,
    [pbr::OriginalName("NOTIFY_KICK_USER")] NotifyKickUser = 3016,
    [pbr::OriginalName("REQ_RETURE_TO_ROLE_LIST")] ReqRetureToRoleList = 3017,
    [pbr::OriginalName("RES_RETURE_TO_ROLE_LIST")] ResRetureToRoleList = 3018,
    [pbr::OriginalName("REQ_BIND_TEMP_ACCOUNT")] ReqBindTempAccount = 3019,
    [pbr::OriginalName("RES_BIND_TEMP_ACCOUNT")] ResBindTempAccount = 3020,
    [pbr::OriginalName("REQ_ROLE_LIST_OFFLINE")] ReqRoleListOffline = 3021,
    [pbr::OriginalName("RES_ROLE_LIST_OFFLINE")] ResRoleListOffline = 3022,
    [pbr::OriginalName("REQ_CREATE_ACCOUNT_OFFLINE")] ReqCreateAccountOffline = 3023,
    [pbr::OriginalName("RES_CREATE_ACCOUNT_OFFLINE")] ResCreateAccountOffline = 3024,
    [pbr::OriginalName("REQ_CREATE_ROLE_OFFLINE")] ReqCreateRoleOffline = 3025,
    [pbr::OriginalName("RES_CREATE_ROLE_OFFLINE")] ResCreateRoleOffline = 3026,
    [pbr::OriginalName("REQ_EMAIL_AUTHENTICCODE")] ReqEmailAuthenticcode = 3027,
    [pbr::OriginalName("RES_EMAIL_AUTHENTICCODE")] ResEmailAuthenticcode = 3028,
    [pbr::OriginalName("REQ_CREATE_EMAIL")] ReqCreateEmail = 3029,
    [pbr::OriginalName("RES_CREATE_EMAIL")] ResCreateEmail = 3030,
    [pbr::OriginalName("REQ_MODIFY_EMAIL_TOKEN")] ReqModifyEmailToken = 3031,
    [pbr::OriginalName("RES_MODIFY_EMAIL_TOKEN")] ResModifyEmailToken = 3032,
    [pbr::OriginalName("REQ_IS_EMAIL_VALID")] ReqIsEmailValid = 3033,
    [pbr::OriginalName("RES_IS_EMAIL_VALID")] ResIsEmailValid = 3034,
    [pbr::OriginalName("REQ_BIND_EMAIL")] ReqBindEmail = 3035,
    [pbr::OriginalName("RES_BIND_EMAIL")] ResBindEmail = 3036,
    [pbr::OriginalName("NOTIFY_ALL_ACCOUNT_INFO")] NotifyAllAccountInfo = 3037,
    [pbr::OriginalName("REQ_BIND_WX")] ReqBindWx = 3038,
    [pbr::OriginalName("RES_BIND_WX")] ResBindWx = 3039,
    [pbr::OriginalName("REQ_PHONE_AUTHENTICCODE")] ReqPhoneAuthenticcode = 3040,
    [pbr::OriginalName("RES_PHONE_AUTHENTICCODE")] ResPhoneAuthenticcode = 3041,
    [pbr::OriginalName("REQ_CREATE_PHONE")] ReqCreatePhone = 3042,
    [pbr::OriginalName("RES_CREATE_PHONE")] ResCreatePhone = 3043,
    [pbr::OriginalName("REQ_MODIFY_PHONE_TOKEN")] ReqModifyPhoneToken = 3044,
    [pbr::OriginalName("RES_MODIFY_PHONE_TOKEN")] ResModifyPhoneToken = 3045,
    [pbr::OriginalName("REQ_IS_PHONE_VALID")] ReqIsPhoneValid = 3046,
    [pbr::OriginalName("RES_IS_PHONE_VALID")] ResIsPhoneValid = 3047,
    [pbr::OriginalName("REQ_BIND_PHONE")] ReqBindPhone = 3048,
    [pbr::OriginalName("RES_BIND_PHONE")] ResBindPhone = 3049,
    /// <summary>
    /// The reconnect and heartbeat pairs follow the same plus-one rule: 3050 answers with 3051, and
    /// 3052 answers with 3053.
    /// </summary>
    [pbr::OriginalName("REQ_RECONNECT_COMMON")] ReqReconnectCommon = 3050,
    [pbr::OriginalName("RES_RECONNECT_COMMON")] ResReconnectCommon = 3051,
    [pbr::OriginalName("REQ_COMMON_HEART_BEAT")] ReqCommonHeartBeat = 3052,
    [pbr::OriginalName("RES_COMMON_HEART_BEAT")] ResCommonHeartBeat = 3053,
    [pbr::OriginalName("NOTIFY_ERROR_CODE")] NotifyErrorCode = 3054,
    [pbr::OriginalName("NOTIFY_ACCOUNT_ONLINE_INFO")] NotifyAccountOnlineInfo = 3055,
    /// <summary>
    /// Numbers 3056 through 3079 are unused, so a new member could take one of them without
    /// colliding with an existing id.
    /// </summary>
    [pbr::OriginalName("REQ_OFFLINE_CREATE_ROLE")] ReqOfflineCreateRole = 3080,
    [pbr::OriginalName("RES_OFFLINE_CREATE_ROLE")] ResOfflineCreateRole = 3081,
    [pbr::OriginalName("REQ_OFFLINE_SAVE_ROLE")] ReqOfflineSaveRole = 3082,
    [pbr::OriginalName("RES_OFFLINE_SAVE_ROLE")] ResOfflineSaveRole = 3083,
    [pbr::OriginalName("REQ_SAVE_RACE_MAX")] ReqSaveRaceMax = 3084,
    [pbr::OriginalName("RES_SAVE_RACE_MAX")] ResSaveRaceMax = 3085,
    /// <summary>
    /// In the matchmaking block only 3100 and 3101 form a pair. Numbers 3102 and 3103 are
    /// notifications.
    /// </summary>
    [pbr::OriginalName("REQ_JOIN_MATCH")] ReqJoinMatch = 3100,
    [pbr::OriginalName("RES_JOIN_MATCH")] ResJoinMatch = 3101,
    [pbr::OriginalName("NOTIFY_ADD_NEW_MATCHER")] NotifyAddNewMatcher = 3102,
    [pbr::OriginalName("NOTIFY_MATCH_FINISH")] NotifyMatchFinish = 3103,
    /// <summary>
    /// This request has no matching response id, and 3105 through 3112 are unused, so the payment
    /// entries restart at 3113.
    /// </summary>
    [pbr::OriginalName("REQ_NEW_GUID_MATCH")] ReqNewGuidMatch = 3104,
    /// <summary>
    /// Payment requests and responses pair from 3113 to 3124, each response again being its request
    /// plus one.
    /// </summary>
    [pbr::OriginalName("REQ_APPLE_RECHARGE")] ReqAppleRecharge = 3113,
    [pbr::OriginalName("RES_APPLE_RECHARGE")] ResAppleRecharge = 3114,
    [pbr::OriginalName("REQ_APPLE_RESTRORE")] ReqAppleRestrore = 3115,
    [pbr::OriginalName("RES_APPLE_RESTRORE")] ResAppleRestrore = 3116,
    [pbr::OriginalName("REQ_WECHAT_PRPAY")] ReqWechatPrpay = 3117,
    [pbr::OriginalName("RES_WECHAT_PRPAY")] ResWechatPrpay = 3118,
    [pbr::OriginalName("REQ_WECHAT_QR_PEPAY")] ReqWechatQrPepay = 3119,
    [pbr::OriginalName("RES_WECHAT_QR_PEPAY")] ResWechatQrPepay = 3120,
    [pbr::OriginalName("REQ_ALI_QR_PEPAY")] ReqAliQrPepay = 3121,
    [pbr::OriginalName("RES_ALI_QR_PEPAY")] ResAliQrPepay = 3122,
    [pbr::OriginalName("REQ_PLACE_AN_ORDER")] ReqPlaceAnOrder = 3123,
    [pbr::OriginalName("RES_PLACE_AN_ORDER")] ResPlaceAnOrder = 3124,
    /// <summary>
    /// Number 3125 is skipped, so the account entries start at 3126 and keep the plus-one pairing
    /// up to 3137.
    /// </summary>
    [pbr::OriginalName("REQ_DELETE_ACCOUNT")] ReqDeleteAccount = 3126,
    [pbr::OriginalName("RES_DELETE_ACCOUNT")] ResDeleteAccount = 3127,
    [pbr::OriginalName("REQ_TAKE_BACK_ACCOUNT")] ReqTakeBackAccount = 3128,
    [pbr::OriginalName("RES_TAKE_BACK_ACCOUNT")] ResTakeBackAccount = 3129,
    [pbr::OriginalName("REQ_WECHAT_REFRESH_TOKEN")] ReqWechatRefreshToken = 3130,
    [pbr::OriginalName("RES_WECHAT_REFRESH_TOKEN")] ResWechatRefreshToken = 3131,
    [pbr::OriginalName("REQ_DELETE_ACCOUNT_BY_IDC")] ReqDeleteAccountByIdc = 3132,
    [pbr::OriginalName("RES_DELETE_ACCOUNT_BY_IDC")] ResDeleteAccountByIdc = 3133,
    [pbr::OriginalName("REQ_TAKE_BACK_ACCOUNT_BY_IDC")] ReqTakeBackAccountByIdc = 3134,
    [pbr::OriginalName("RES_TAKE_BACK_ACCOUNT_BY_IDC")] ResTakeBackAccountByIdc = 3135,
    [pbr::OriginalName("REQ_GET_ROLE_LOGIN_STATE")] ReqGetRoleLoginState = 3136,
    [pbr::OriginalName("RES_GET_ROLE_LOGIN_STATE")] ResGetRoleLoginState = 3137,
    /// <summary>
    /// Numbers 3138 through 3240 are unused, and the next block runs from 3241 to 3248 in
    /// request/response pairs.
    /// </summary>
    [pbr::OriginalName("REQ_CLIENT_HEART_CONFIG")] ReqClientHeartConfig = 3241,
    [pbr::OriginalName("RES_CLIENT_HEART_CONFIG")] ResClientHeartConfig = 3242,
    [pbr::OriginalName("REQ_ACTIVE_CODE_AWARD")] ReqActiveCodeAward = 3243,
    [pbr::OriginalName("RES_ACTIVE_CODE_AWARD")] ResActiveCodeAward = 3244,
    [pbr::OriginalName("REQ_NEW_PHONE_AUTHENTICCODE")] ReqNewPhoneAuthenticcode = 3245,
    [pbr::OriginalName("RES_NEW_PHONE_AUTHENTICCODE")] ResNewPhoneAuthenticcode = 3246,
    [pbr::OriginalName("REQ_PHONE_BIND_DATA")] ReqPhoneBindData = 3247,
    [pbr::OriginalName("RES_PHONE_BIND_DATA")] ResPhoneBindData = 3248,
    /// <summary>
    /// This last pair starts at 3300 after the gap from 3249 to 3299. A new member must pick a
    /// number no other entry uses, and keeping the pairing means the response is the request plus
    /// one.
    /// </summary>
    [pbr::OriginalName("REQ_NUT_PRPAY")] ReqNutPrpay = 3300,
    [pbr::OriginalName("RES_NUT_PRPAY")] ResNutPrpay = 3301,
  }

  #endregion

}

#endregion Designer generated code
