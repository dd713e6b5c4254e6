namespace Account
{

    /// <summary>
    ///验证账户返回类型
    /// </summary>
    public enum LOGIN_ACCOUNT_RESULT_TYPE
    {
        /// <summary>
        ///验证成功
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_SUCC")] Succ = 0,
        /// <summary>
        ///创建账户
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_NO_ACCOUNT")] NoAccount = 1,
        /// <summary>
        ///密码错误
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_PASSWORD")] Password = 2,
        /// <summary>
        ///token错误
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_ERR_TOKEN")] ErrToken = 3,
        /// <summary>
        ///Token检验超时
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_CHECK_TIMEOUT")] CheckTimeout = 4,
        /// <summary>
        ///待更新
        /// </summary>
        [Google.Protobuf.Reflection.OriginalName("LOGIN_ACCOUNT_RESULT_TYPE_UPDATE")] Update = 5,
    }

}
