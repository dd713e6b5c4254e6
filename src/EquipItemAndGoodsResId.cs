/*
 * Holds an equipment entry's resource id and slot type, plus static resource ids for shell, star
 * and experience goods.
 */
using ResourceLoader;

/// <summary>
/// 装备详细信息
/// </summary>
public class EquipItem
{
    public EquipItem(int id, EquipType type)
    {
        resID = id;
        this.type = type;
    }

    public int resID;
    public EquipType type;
}
public class GoodsResId
{
    public static int shell = 101;
    public static int star = 102;
    public static int exp = 103;
}
