/*
 * Account kinds a player can sign in with, mapped to a protobuf enum. Each OriginalName attribute
 * gives the name the protobuf library uses for that value, so numbers and names must stay in step
 * with the message definition.
 */
namespace Account
{

    /// <summary>
    ///帐户账号类型
    /// </summary>
    public enum ACCOUNT_TYPE
    {
        /// <summary>
        /// Zero is the protobuf default, so an account type that was never set reads as NoUse.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_NO_USE")] NoUse = 0,
        /// <summary>
        ///游客账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_TEMP")] Temp = 1,
        /// <summary>
        ///微信账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_WEBCHAT")] Webchat = 2,
        /// <summary>
        ///脸书账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_FACE_BOOK")] FaceBook = 3,
        /// <summary>
        ///邮箱账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_EMAIL")] Email = 4,
        /// <summary>
        ///电话账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_PHONE")] Phone = 5,
        /// <summary>
        /// QuickSdk and the three vendor entries after it have no description; their explicit
        /// values 6 to 9 are what goes over the wire.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_QUICK_SDK")] QuickSdk = 6,
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_HUAWEI")] Huawei = 7,
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_OPPO")] Oppo = 8,
        [Google.Protobuf.Reflection.OriginalName("ACCOUNT_TYPE_MI")] Mi = 9,

    }

}
