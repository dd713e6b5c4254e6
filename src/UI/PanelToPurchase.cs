namespace UI
{
    /// <summary>
    /// The screen that opened the PurchasePanel (its data[0]).
    /// </summary>
    public enum PanelToPurchase
    {
        Shop,
    }
}
