/*
 * Bindable account kinds mapped to a protobuf enum through OriginalName attributes.
 */
namespace Account
{

    /// <summary>
    ///绑定的账户类型
    /// </summary>
    public enum BIND_ACCOUNT_TYPE
    {
        /// <summary>
        /// Zero is the protobuf default, meaning no bind type was set.
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("BIND_ACCOUNT_TYPE_NO_USE")] NoUse = 0,
        /// <summary>
        ///脸书账号
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("BIND_ACCOUNT_FACE_BOOK")] BindAccountFaceBook = 1,
    }

}
