// Plain stand-in for the Soomla store SDK (in-app billing). Billing cannot be had here: the store keeps the
// catalogue it is given, every balance stays 0 unless set from the tests, and a purchase is never made.
using System.Collections.Generic;

namespace Soomla.Store
{
    public interface IStoreAssets
    {
        int GetVersion();
        VirtualCurrency[] GetCurrencies();
        VirtualGood[] GetGoods();
        VirtualCurrencyPack[] GetCurrencyPacks();
        VirtualCategory[] GetCategories();
    }

    public static class SoomlaStore
    {
        internal static IStoreAssets Assets;

        public static void Initialize(IStoreAssets assets)
        {
            Assets = assets;
        }
    }

    public static class StoreInventory
    {
        // only the test assembly writes here
        internal static Dictionary<string, int> Balances = new Dictionary<string, int>();

        /// <summary>
        /// an id nobody set gives 0 through TryGetValue, even one that is not in the catalogue,
        /// where Soomla throws VirtualItemNotFoundException
        /// </summary>
        public static int GetItemBalance(string itemId)
        {
            int balance;
            Balances.TryGetValue(itemId, out balance);
            return balance;
        }

        public static void BuyItem(string itemId)
        {
            string name = itemId;
            if (SoomlaStore.Assets != null)
            {
                foreach (VirtualGood good in SoomlaStore.Assets.GetGoods())
                {
                    if (good.ItemId == itemId)
                        name = good.Name + " (" + itemId + ")";
                }
            }
            UnityEngine.Host.Print("purchase asked for: " + name + ": not made, there is no billing here");
        }
    }

    public class PurchaseType
    {
    }

    public class PurchaseWithMarket : PurchaseType
    {
        /// <summary>
        /// both constructors drop their arguments, where Soomla's class keeps the market item with
        /// its product id and price
        /// </summary>
        public PurchaseWithMarket(string productId, double price)
        {
        }

        public PurchaseWithMarket(MarketItem item)
        {
        }
    }

    public class MarketItem
    {
        public enum Consumable { NONCONSUMABLE }

        public MarketItem(string productId, Consumable consumable, double price)
        {
        }
    }

    public class VirtualItem
    {
        public string Name;
        public string ItemId;

        /// <summary>
        /// the description is dropped here, where Soomla's VirtualItem keeps it
        /// </summary>
        public VirtualItem(string name, string description, string itemId)
        {
            Name = name;
            ItemId = itemId;
        }
    }

    public class VirtualCurrency : VirtualItem
    {
        public VirtualCurrency(string name, string description, string itemId) : base(name, description, itemId)
        {
        }
    }

    public class VirtualCurrencyPack : VirtualItem
    {
        public VirtualCurrencyPack(string name, string description, string itemId, int currencyAmount, string currencyItemId, PurchaseType purchase)
            : base(name, description, itemId)
        {
        }
    }

    public class VirtualGood : VirtualItem
    {
        public VirtualGood(string name, string description, string itemId, PurchaseType purchase) : base(name, description, itemId)
        {
        }
    }

    public class LifetimeVG : VirtualGood
    {
        public LifetimeVG(string name, string description, string itemId, PurchaseType purchase) : base(name, description, itemId, purchase)
        {
        }
    }

    public class VirtualCategory
    {
    }
}
