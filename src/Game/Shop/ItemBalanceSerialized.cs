namespace Game.Shop
{
    /// <summary>
    /// A row of the shop_items sheet.
    /// </summary>
    [System.Serializable]
    public class ItemBalanceSerialized
    {
        public string id;
        public int price;
    }
}
