namespace UI
{
    /// <summary>
    /// The view the RegisterAccountPanel opens with (its data[0]); without one it opens on login.
    /// </summary>
    public enum AccountPanelType
    {
        Login,
        BindindPhone,
    }
}
