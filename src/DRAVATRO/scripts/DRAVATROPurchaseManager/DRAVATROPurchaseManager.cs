/*
 * Holds the store product IDs, a lazily created singleton and a SKU-keyed inventory of
 * ProductDetails that subclasses fill. Callers run Initialize once with a player data object.
 * Subclasses implement InitializeAbstract, BuyItem and RestorePurchases, and call the protected
 * handlers when the store reports a result. The handlers credit the player data and raise the
 * change and purchased events. Consumables are routed by words in the product title,
 * non-consumables by exact ID match.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class DRAVATROPurchaseManager
{
    public static string _25kItemProductId = "get25k";
    public static string _75kItemProductId = "get75k";
    public static string _250kItemProductId = "get250k";
    public static string _750kItemProductId = "get750k";
    public static string _2000kItemProductId = "get2000k";
    
    public static string _25GoldProductId = "get25gold";
    public static string _75GoldProductId = "get75gold";
    public static string _250GoldProductId = "get250gold";
    public static string _750GoldProductId = "get750gold";
    public static string _2000GoldProductId = "get2000gold";

    public static string _keyItemPoductID = "key";
    
    /// <summary>
    /// These four IDs are the only ones handleNonConsumablePurchasedProduct recognises, compared by
    /// exact string equality.
    /// </summary>
    public static string _cashDoublerItemProductId = "cashdoubler";
    public static string _removeAdsItemProductId = "rmads";
    public static string _extraLifeItemProductId = "extralife";
    public static string _starterKit = "starterkit";


    /// <summary>
    /// Never created or filled here. handleConsumablePurchasedProduct indexes it without a
    /// ContainsKey check, so subclasses must add every consumable SKU before reporting its
    /// purchase.
    /// </summary>
    protected Dictionary<string, ProductDetails> mProductInventory;

    protected bool mSimulationMode;
    /// <summary>
    /// Static, unlike the other flags, so it is shared across all instances rather than held per
    /// object.
    /// </summary>
    protected static bool mInitialized = false;
    protected bool mInventoryLoaded = false;
    protected bool mBillingSupported = false;

    private IPlayerPurchaseData PlayerPurchaseData;
    
    private static DRAVATROPurchaseManager mInstance;
    public static DRAVATROPurchaseManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                // The first access creates the instance, and no other subclass is ever chosen
                // here.
                mInstance = new AndroidPurchase();
            }

            return mInstance;
        }
    }

    public class ProductDetails
    {
        private const string appName = "(Rally Racer Dirt)";

        public bool Valid;

        public string SKU;

        public string price, title, description;

        public long priceAmountMicros;

        public string priceCurrencyCode;

        public bool isConsumable;
        
        public int Value;
        
        /// <summary>
        /// Every new instance starts invalid, with priceAmountMicros at -1 and Value left at 0,
        /// until a subclass fills it from store data.
        /// </summary>
        public ProductDetails(bool consumableProduct)
        {
            this.Valid = false;

            this.SKU = string.Empty;

            this.price = string.Empty;

            this.title = string.Empty;

            this.description = string.Empty;

            this.priceAmountMicros = -1;

            this.priceCurrencyCode = string.Empty;

            this.isConsumable = consumableProduct;
        }
    }

    

    /// <summary>
    /// Never returns null. Until both flags are set, or for an unknown or invalid SKU, it returns a
    /// fresh placeholder with Valid false and isConsumable true, so callers should check Valid.
    /// </summary>
    public ProductDetails GetProductDetails(string SKU)
    {
        if (!mInitialized)
        {
            return new ProductDetails(true);
        }

        if (!mInventoryLoaded)
        {
            return new ProductDetails(true);
        }

        // An entry that exists but is not Valid also falls through to the placeholder.
        if (mProductInventory.ContainsKey(SKU))
        {
            ProductDetails toReturn = mProductInventory[SKU];
            if (toReturn.Valid)
            {
                return toReturn;
            }
        }

        return new ProductDetails(true);
    }

    public bool InventoryLoaded
    {

        get { return mInventoryLoaded; }
    }

    public bool Initialized
    {

        get { return mInitialized; }
    }

    /// <summary>
    /// Repeat calls are ignored, so the first player data object is kept. InitializeAbstract runs
    /// before mInitialized is set, so GetProductDetails returns placeholders while it runs.
    /// </summary>
    public void Initialize(IPlayerPurchaseData playerPurchaseData)
    {
        if (mInitialized == true)
        {
            return;
        }
        
        this.PlayerPurchaseData = playerPurchaseData;
        
        InitializeAbstract();

        mInitialized = true;
    }

    public abstract void BuyItem(string aProductId);

    
    
    public event Action<bool> OnInventoryLoadedEvent;
    public event Action OnProductPurchaseFailedEvent;
    
    public event Action<string, bool> OnProductPurchasedEvent;

    public event Action OnCashChangedEvent;
    public event Action OnGoldChangedEvent;
    public event Action OnKeyChangedEvent;
    
    public abstract void RestorePurchases();

    protected abstract void InitializeAbstract();
    
    protected void handleConsumablePurchasedProduct(string id)
    {
        bool validProduct = true;
        
        // The title checks are case-sensitive and run in the order CASH, GOLD, KEY, so a title
        // containing both CASH and GOLD credits cash only. The amount added is the entry's Value,
        // so a Value of 25000 adds 25000 cash.
        if (mProductInventory[id].title.Contains("CASH") == true)
        {
            this.PlayerPurchaseData.AddConsumable("cash", mProductInventory[id].Value);
            if (OnCashChangedEvent != null)
            {
                OnCashChangedEvent();
            }
        }
        else if (mProductInventory[id].title.Contains("GOLD") == true)
        {
            this.PlayerPurchaseData.AddConsumable("gold", mProductInventory[id].Value);
            if (OnGoldChangedEvent != null)
            {
                OnGoldChangedEvent();
            }
        }
        else if (mProductInventory[id].title.Contains("KEY") == true)
        {
            this.PlayerPurchaseData.AddConsumable("key", mProductInventory[id].Value);
            if (OnKeyChangedEvent != null)
            {
                OnKeyChangedEvent();
            }
        }
        else
        {
            // A title matching none of the three words credits nothing and raises no purchased
            // event.
            validProduct = false;
        }
        
        if (validProduct)
        {
            DRAVATROSingletone<DRAVATROUtils>.Instance.Log("PURCHASE Transaction oproduct purchased id" + id);
            if (OnProductPurchasedEvent != null)
            {
                // The false argument marks a fresh purchase rather than a restore.
                OnProductPurchasedEvent(id, false);
            }
        }
    }
    
    protected void handleNonConsumablePurchasedProduct(string id, bool restore = false)
    {
        bool validProduct = true;

        if (id == _removeAdsItemProductId)
        {
            this.PlayerPurchaseData.PurchaseNonConsumable("removeAds");
        }
        else if (id == _cashDoublerItemProductId)
        {
            this.PlayerPurchaseData.PurchaseNonConsumable("cashDoubler");
        }
        else if (id == _extraLifeItemProductId)
        {
            this.PlayerPurchaseData.PurchaseNonConsumable("extreLife"); 
        }
        else if (id == _starterKit)
        {
            this.PlayerPurchaseData.PurchaseNonConsumable("starterKit");
            // On restore the starter kit is only marked as owned. Its 25000 cash and 25 gold are
            // granted only on a fresh purchase, so restoring does not hand them out again.
            if (restore == false)
            {
                this.PlayerPurchaseData.AddConsumable("cash", 25000);
                if (OnCashChangedEvent != null)
                {
                    OnCashChangedEvent();
                }
                this.PlayerPurchaseData.AddConsumable("gold", 25);
                if (OnGoldChangedEvent != null)
                {
                    OnGoldChangedEvent();
                }
            }
        }
        else
        {
            validProduct = false;
        }

        if (validProduct)
        {
            if (OnProductPurchasedEvent != null)
            {
                // The restore flag is passed on so listeners can tell restores from new purchases.
                OnProductPurchasedEvent(id, restore);
            }
        }
    }

    /// <summary>
    /// These wrappers exist because C# events can only be invoked inside their declaring class, and
    /// subclasses need to raise them.
    /// </summary>
    protected void ThrowOnInventoryLoadedEvent(bool success)
    {
        if (OnInventoryLoadedEvent != null)
        {
            OnInventoryLoadedEvent(success);
        }
    }
    
    protected void ThrowOnProductPurchaseFailedEvent()
    {
        if (OnProductPurchaseFailedEvent != null)
        {
            OnProductPurchaseFailedEvent();
        }
    }
}
