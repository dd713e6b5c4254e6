/*
 * Holds the current distribution channel and classifies it. SetCurChannel reads the channel string
 * from ApkCfg and turns it into a ChannelDefine value through GetChanel. IsOpenChannel and
 * IsOfficialChannel then test channelType against fixed lists of channels.
 */
using System;

public static class ChannelConst
{
    public const string OfficialStr = "officialType";

    /// <summary>
    /// Holds the enum value 0 until SetCurChannel runs.
    /// </summary>
    public static ChannelDefine channelType = 0;

    /// <summary>
    /// The order of checks matters: official-list channels, VIVO and TV channels return false
    /// first. Any remaining channel other than 0, WXAliPay, OFFICIAL, CHINAIOS and OVERSEASIOS
    /// returns true.
    /// </summary>
    public static bool IsOpenChannel()
    {
        //渠道对应的未开放逻辑
        if (IsOfficialChannel())
        {
            return false;
        }
        else if (channelType == ChannelDefine.VIVO)
        {
            return false;
        }
        else if (channelType == ChannelDefine.TV ||
            channelType == ChannelDefine.TV_XIAOMI ||
            channelType == ChannelDefine.TV_HUAWEI ||
            channelType == ChannelDefine.TV_KUKAI ||
            channelType == ChannelDefine.TV_LEINIAO ||
            channelType == ChannelDefine.TV_HISENSE ||
            channelType == ChannelDefine.TV_OPPO ||
            channelType == ChannelDefine.TV_KONKA ||
            channelType == ChannelDefine.TV_JMGO ||
            channelType == ChannelDefine.TV_DANGBEI ||
            channelType == ChannelDefine.TV_WANGSU ||
            channelType == ChannelDefine.TV_HUANWANG ||
            channelType == ChannelDefine.TV_LESHI ||
            channelType == ChannelDefine.TV_CHUANGWEI ||
            channelType == ChannelDefine.TV_MIFENG ||
            channelType == ChannelDefine.TV_XIAPU ||
            channelType == ChannelDefine.TV_CHANGHONG)
        {
            return false;
        }
        else if (channelType != 0 &&
            channelType != ChannelDefine.WXAliPay &&
            channelType != ChannelDefine.OFFICIAL &&
            channelType != ChannelDefine.CHINAIOS &&
            channelType != ChannelDefine.OVERSEASIOS)
        {
            return true;
        }

        return false;
    }

    public static bool IsOfficialChannel()
    {
        return IsOfficialChannel(channelType);
    }

    public static bool IsOfficialChannel(ChannelDefine t)
    {
        if (t == ChannelDefine.OFFICIAL ||
        t == ChannelDefine.YINGYONGBAO ||
        t == ChannelDefine.BAIDU ||
        t == ChannelDefine.ALI ||
        t == ChannelDefine.SANLIULING ||
        t == ChannelDefine.SOUGOU ||
        t == ChannelDefine.MEIZU ||
        t == ChannelDefine.TAOYUN ||
        t == ChannelDefine.BUBUGAO ||
        t == ChannelDefine.MENGZY ||
        t == ChannelDefine.YOUXP ||
        t == ChannelDefine.DUSHULANG ||
        t == ChannelDefine.HUAXIN ||
        t == ChannelDefine.H5_LHHY ||
        t == ChannelDefine.FRIDGE_YUNMI)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// folderName goes through GetChanel, so it must be a lower-case enum name; anything else
    /// becomes None, which is not official.
    /// </summary>
    public static bool IsOfficialChannel(string folderName)
    {
        ChannelDefine channelType1 = ChannelConst.GetChanel(folderName);
        return IsOfficialChannel(channelType1);
    }

    /// <summary>
    /// 获取当前渠道(原渠道系统重新封装)
    /// </summary>
    public static void SetCurChannel()
    {
        // Reads CHANNEL_TYPE through ApkCfg.GetValue, which parses the Resources config again on
        // each call.
        string s = ApkCfg.GetValue<string>(ApkCfg.CHANNEL_TYPE);
        ChannelDefine vChannelDef = GetChanel(s);
        channelType = vChannelDef;
    }

    public static ChannelDefine GetChanel(string s)
    {
        ChannelDefine type = ChannelDefine.None;
        // Each enum name is lower-cased and compared case-sensitively, so "tv" matches TV but "TV"
        // matches nothing and leaves None. The loop does not break, so a later match overwrites an
        // earlier one.
        foreach (ChannelDefine item in Enum.GetValues(typeof(ChannelDefine)))
        {
            string enumString = item.ToString().ToLower();
            if (s.Equals(enumString))
            {
                type = item;
            }
        }
        return type;
    }
}
