namespace CLIENT
{
    /// <summary>
    /// 游戏服返回码
    /// </summary>
    public enum GAME_ERR_CODE
    {
        EC_OK = 0,
    }
}
