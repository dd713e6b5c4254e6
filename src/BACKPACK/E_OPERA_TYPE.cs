/*
 * Protobuf-mapped operation codes; zero is the protobuf default, so an unset operation reads as
 * add.
 */
namespace BACKPACK
{
    /// <summary>
	/// 背包数据项操作类型：添加/更新，删除，清空
	/// </summary>
    public enum E_OPERA_TYPE
    {
        [Google.Protobuf.Reflection.OriginalName("E_OPERA_ADD")]EOperaAdd = 0,
        [Google.Protobuf.Reflection.OriginalName("E_OPERA_DEL")]EOperaDel = 1,
        [Google.Protobuf.Reflection.OriginalName("E_OPERA_CLEAR")]EOperaClear = 2
    }
}
