/// <summary>
/// Release target identifiers, with None as the zero default and the rest in declaration order.
/// </summary>
public enum OfficialDefine
{
    None,
    YINGYONGBAO,
    BAIDU,
    ALI,
    SANLIULING,
    SOUGOU,
    MEIZU,
    BUBUGAO,
    MENGZY,
    YOUXP,
    DUSHULANG,
}
