/*
 * Declares the virtual economy passed to SoomlaStore.Initialize: one coin currency, three coin
 * packs bought through the market, and five lifetime goods for the unlockable packs. Each getter
 * returns a new array of these static objects on every call. IAPControl reads balances of the
 * first four pack IDs to set GlobalContent.StorePacks, so those IDs must match the "RostamPack_" +
 * number strings it builds.
 */
using UnityEngine;

namespace Soomla.Store.Example {
    public class GameStoreAssets : IStoreAssets {

        public const string Pack_0_ID = "RostamPack_1";
        public const string Pack_1_ID = "RostamPack_2";
        public const string Pack_2_ID = "RostamPack_3";
        public const string Pack_3_ID = "RostamPack_4";
        /// <summary>
        /// Pack_4 does not follow the RostamPack naming, so IAPControl's four-pack loop never
        /// queries it.
        /// </summary>
        public const string Pack_4_ID = "Pack_4";

        public const string COIN_CURRENCY_ITEM_ID = "currency_coin";

        public const string TENCOIN_PACK_PRODUCT_ID = "10sekke";
        public const string HUNDCOIN_PACK_PRODUCT_ID = "100sekke";
        public const string THOUSANDCOIN_PACK_PRODUCT_ID = "1000sekke";

        /// <summary>
        /// Every coin pack credits this currency through its item ID.
        /// </summary>
        public static VirtualCurrency COIN_CURRENCY = new VirtualCurrency("Coin", "", COIN_CURRENCY_ITEM_ID);

        /// <summary>
        /// The arguments are name, description, item ID, coin amount, currency ID, and the market
        /// purchase tied to the product ID.
        /// </summary>
        public static VirtualCurrencyPack TENCOIN_PACK = new VirtualCurrencyPack("10 Coins", "A pack of 10 coins", "10_coins", 10,
            COIN_CURRENCY_ITEM_ID, new PurchaseWithMarket(TENCOIN_PACK_PRODUCT_ID, 1000));

        public static VirtualCurrencyPack HUNDCOIN_PACK = new VirtualCurrencyPack("100 Coins", "A pack of 100 coins", "100_coins", 100,
            COIN_CURRENCY_ITEM_ID, new PurchaseWithMarket(HUNDCOIN_PACK_PRODUCT_ID, 9000));

        public static VirtualCurrencyPack THOUSANDCOIN_PACK = new VirtualCurrencyPack("1000 Coins", "A pack of 1000 coins", "1000_coins", 1000,
            COIN_CURRENCY_ITEM_ID, new PurchaseWithMarket(THOUSANDCOIN_PACK_PRODUCT_ID, 70000));

        /// <summary>
        /// A LifetimeVG sold as a NONCONSUMABLE market item is bought once and kept, which
        /// IAPControl reads as a balance of 1.
        /// </summary>
        public static VirtualGood Pack0_GOOD = new LifetimeVG("Pack 0", "Pack 0", Pack_0_ID,
            new PurchaseWithMarket(new MarketItem(Pack_0_ID, MarketItem.Consumable.NONCONSUMABLE, 1000)));

        public static VirtualGood Pack1_GOOD = new LifetimeVG("Pack 1", "Pack 1", Pack_1_ID,
            new PurchaseWithMarket(new MarketItem(Pack_1_ID, MarketItem.Consumable.NONCONSUMABLE, 300)));

        public static VirtualGood Pack2_GOOD = new LifetimeVG("Pack 2", "Pack 2", Pack_2_ID,
            new PurchaseWithMarket(new MarketItem(Pack_2_ID, MarketItem.Consumable.NONCONSUMABLE, 300)));

        public static VirtualGood Pack3_GOOD = new LifetimeVG("Pack 3", "Pack 3", Pack_3_ID,
            new PurchaseWithMarket(new MarketItem(Pack_3_ID, MarketItem.Consumable.NONCONSUMABLE, 7000)));

        public static VirtualGood Pack4_GOOD = new LifetimeVG("Pack 4", "Pack 4", Pack_4_ID,
            new PurchaseWithMarket(new MarketItem(Pack_4_ID, MarketItem.Consumable.NONCONSUMABLE, 30000)));

        public int GetVersion() {
            return 0;
        }

        public VirtualCurrency[] GetCurrencies() {
            return new VirtualCurrency[] { COIN_CURRENCY };
        }

        public VirtualGood[] GetGoods() {
            // The order here does not set StorePacks indexes; IAPControl matches packs by ID
            // string.
            return new VirtualGood[] { Pack0_GOOD, Pack1_GOOD, Pack2_GOOD, Pack3_GOOD, Pack4_GOOD };
        }

        public VirtualCurrencyPack[] GetCurrencyPacks() {
            return new VirtualCurrencyPack[] { TENCOIN_PACK, HUNDCOIN_PACK, THOUSANDCOIN_PACK };
        }

        /// <summary>
        /// No categories are defined, so the goods are not grouped.
        /// </summary>
        public VirtualCategory[] GetCategories() {
            return new VirtualCategory[] { };
        }
    }
}
