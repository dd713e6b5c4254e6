/*
 * Maps server result codes to Chinese description strings. The table is filled once in the static
 * constructor and is only read afterwards through GetErrorCodeDiscribe. That method falls back to
 * a generated message for codes that are not listed.
 */
using UnityEngine;
using System.Collections.Generic;


public class ServerResults
{
    /// <summary>
    /// Shared by all callers, and nothing in the class adds or removes entries after the static
    /// constructor runs.
    /// </summary>
    private static Dictionary<int, string> m_errorCodeDescribe;

    static ServerResults()
    {
        // Dictionary.Add throws on a repeated key. A duplicate code here would fail type
        // initialization and every later use of the class.
        m_errorCodeDescribe = new Dictionary<int, string>();

        // 0 means success. Negative codes from -1 to -50 are general failures, with gaps such as
        // -21, -25 and -30 left unlisted.
        m_errorCodeDescribe.Add(0, "操作成功");
        m_errorCodeDescribe.Add(-1, "未知错误，稍后再试");
        m_errorCodeDescribe.Add(-2, "操作太快，秒后再试");
        m_errorCodeDescribe.Add(-3, "基础数据不存在");
        m_errorCodeDescribe.Add(-4, "角色不存在");
        m_errorCodeDescribe.Add(-5, "角色已经死亡");
        m_errorCodeDescribe.Add(-6, "目标不存在");
        m_errorCodeDescribe.Add(-7, "目标已经死亡");
        m_errorCodeDescribe.Add(-8, "角色被禁言");
        m_errorCodeDescribe.Add(-9, "角色已删除");
        m_errorCodeDescribe.Add(-10, "角色被禁止登录");
        m_errorCodeDescribe.Add(-11, "请求参数异常");
        m_errorCodeDescribe.Add(-12, "道具不存在");
        m_errorCodeDescribe.Add(-13, "角色等级不足");
        m_errorCodeDescribe.Add(-14, "前置条件不满足");
        m_errorCodeDescribe.Add(-15, "体力不足");
        m_errorCodeDescribe.Add(-16, "所有者不匹配");
        m_errorCodeDescribe.Add(-17, "背包空间不足");
        m_errorCodeDescribe.Add(-18, "暂不支持此操作");
        m_errorCodeDescribe.Add(-19, "用户道具不足");
        m_errorCodeDescribe.Add(-20, "对方不在线");
        m_errorCodeDescribe.Add(-22, "金币不足");
        m_errorCodeDescribe.Add(-23, "银两不足");
        m_errorCodeDescribe.Add(-24, "超过有效期");
        m_errorCodeDescribe.Add(-26, "系统还没开放");                       
        m_errorCodeDescribe.Add(-27, "奖励已经领取");
        m_errorCodeDescribe.Add(-28, "没有奖励");
        m_errorCodeDescribe.Add(-29, "内容长度不合法");
        m_errorCodeDescribe.Add(-31, "登录会话超时,请重新登录");
        m_errorCodeDescribe.Add(-32, "在其它登录，强制退出");
        m_errorCodeDescribe.Add(-33, "背包空间已经最大了");
        m_errorCodeDescribe.Add(-42, "vip等级不足");           
        m_errorCodeDescribe.Add(-50, "时间还没到");

        // Codes from -301 to -313 cover role names, role limits, phone binding, verification
        // codes, passwords and names; -303 is absent.
        m_errorCodeDescribe.Add(-301, "角色名已经存在");
        m_errorCodeDescribe.Add(-302, "最大角色数量限制");
        m_errorCodeDescribe.Add(-304, "此id已经被使用");
        m_errorCodeDescribe.Add(-305, "手机号码不存在");
        m_errorCodeDescribe.Add(-306, "此手机号码没绑定过");
        m_errorCodeDescribe.Add(-307, "此手机号码已注册了");
        m_errorCodeDescribe.Add(-308, "此手机号码已发送太多验证码了");
        m_errorCodeDescribe.Add(-309, "此ip已发送太多验证码了");
        m_errorCodeDescribe.Add(-310, "此手机没有获取验证码");
        m_errorCodeDescribe.Add(-311, "验证码不正确");
        m_errorCodeDescribe.Add(-312, "密码不能为空");
        m_errorCodeDescribe.Add(-313, "名字不合法");


        // Codes from -1101 cover rooms and in-game role actions. Codes -1108 to -1117 are absent
        // and get the fallback text.
        m_errorCodeDescribe.Add(-1101, "未找到此房间");
        m_errorCodeDescribe.Add(-1102, "玩家已在别的房间里了");
        m_errorCodeDescribe.Add(-1103, "密码错误");
        m_errorCodeDescribe.Add(-1104, "房主不能离开房间");
        m_errorCodeDescribe.Add(-1105, "房间已满人");
        m_errorCodeDescribe.Add(-1106, "只有房主才能这样做");
        m_errorCodeDescribe.Add(-1107, "只允许在游戏准备阶段");
        m_errorCodeDescribe.Add(-1118, "目标不能是狼");
        m_errorCodeDescribe.Add(-1119, "角色不匹配不能这样做");
        m_errorCodeDescribe.Add(-1120, "玩家已经使用过技能了");
        m_errorCodeDescribe.Add(-1121, "连续两晚目标不能是同一个人");
        m_errorCodeDescribe.Add(-1122, "死亡类型不对");
        m_errorCodeDescribe.Add(-1123, "只能在首夜行动");
        m_errorCodeDescribe.Add(-1124, "必须是两个人才是情侣");
        m_errorCodeDescribe.Add(-1125, "没有角色可选");
        m_errorCodeDescribe.Add(-1126, "扮演角色不存在");
        m_errorCodeDescribe.Add(-1127, "目标玩家必须是今夜死的");
        m_errorCodeDescribe.Add(-1128, "只有首夜能自救");
        m_errorCodeDescribe.Add(-1129, "不能自救");
        m_errorCodeDescribe.Add(-1130, "你不能发言现在");
    }

    /// <summary>
    /// Looks the code up with ContainsKey and then the indexer, and never returns null. An unlisted
    /// code such as -21 logs an error and returns "错误码不存在：-21".
    /// </summary>
    public static string GetErrorCodeDiscribe(int code)
    {
        if (m_errorCodeDescribe.ContainsKey(code))
        {
            return m_errorCodeDescribe[code];
        }
        else
        {
            Debug.LogError("错误码不存在：" + code);
            return "错误码不存在：" + code;
        }
    }   

}
