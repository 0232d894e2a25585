/*
 * Holds the shop's item rows, reached through a lazily found Instance, and replaced as a whole by
 * InitItemsBalance.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Game.Shop
{
    public class ShopManager : MonoBehaviour
    {
        private static ShopManager _instance;
        public List<ItemBalanceSerialized> items = new List<ItemBalanceSerialized>();

        public static ShopManager Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = FindObjectOfType<ShopManager>();
                }

                return _instance;
            }
        }

        /// <summary>
        /// The rows of the shop_items sheet become the shop's items.
        /// </summary>
        public void InitItemsBalance(List<ItemBalanceSerialized> rows)
        {
            // The caller's list is kept as is, not copied, so later changes to rows show in items.
            items = rows;
        }
    }
}
