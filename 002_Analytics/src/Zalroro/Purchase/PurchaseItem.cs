namespace Zalroro.Purchase
{
    /// <summary>
    /// A store item as purchase reports name it.
    /// </summary>
    public class PurchaseItem
    {
        public string Name;
        public string AppleAppStoreId;
        public string GooglePlayId;
        public bool Consumable;

        public PurchaseItem(string name)
        {
            Name = name;
        }
    }
}
