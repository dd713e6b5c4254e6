namespace proxy
{
    /// <summary>
    /// The account's VIP tier, lowest first: not yet known, never paid, paid but expired, VIP,
    /// super VIP.
    /// </summary>
    public enum VipType
    {
        NothingType,
        Normal,
        TimeoutVip,
        Vip,
        SVip,
    }
}
