using System.Collections.Generic;
using UnityEngine;

namespace GameCore
{
    /// <summary>
    /// A shop item: its name and the PlayerPrefs key that holds how many the player has.
    /// </summary>
    [System.Serializable]
    public class ShopItem
    {
        public string name;
        public string varHasItem;
    }
}

namespace GameCore.Shop
{
    public class ItemManager : MonoBehaviour
    {
        private static ItemManager _instance;

        public List<ShopItem> items = new List<ShopItem>();

        public static ItemManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ItemManager>();
                }

                return _instance;
            }
        }
    }
}
