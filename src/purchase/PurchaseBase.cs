namespace purchase
{
    /// <summary>
    /// One platform's store: buying a ware and restoring what the account already owns.
    /// </summary>
    public abstract class PurchaseBase
    {
        public abstract void Pay(int productId);

        public abstract void Restore();
    }
}
