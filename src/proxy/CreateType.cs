namespace proxy
{
    /// <summary>
    /// How an account or role came to be made; None until the server says otherwise.
    /// </summary>
    public enum CreateType
    {
        None,
    }
}
