namespace purchase
{
    /// <summary>
    /// Ware ids of the goods whose ownership decides the VIP tier (rows of the Ware table).
    /// </summary>
    public enum PurchaserId
    {
        NormalUser = 1,
        MouthlyVip = 2,
        Vip = 3,
        SuperVip = 4,
        NewUserLevelOne = 5,
        NewUserLevelTwo = 6,
        NewUserLevelThree = 7,
        UpGradeNewUserOne = 8,
        UpGradeNewUserTwo = 9,
        PcMouthlyvip = 10,
        Pcvip = 11,
        Pcsvip = 12,
    }
}
