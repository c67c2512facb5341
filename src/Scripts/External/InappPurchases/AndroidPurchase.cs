/*
 * Implements the purchase manager on Google Play billing through the Prime31 GoogleIAB plugin.
 * InitializeAbstract fills a fixed product table, subscribes to plugin events and calls init. Once
 * billing is reported supported, it queries the store for the table's SKUs. OnInventoryLoaded
 * copies store details into the table and replays owned purchases, after which BuyItem is allowed.
 * New and replayed purchases both go through _OnPurchased, which consumes and grants consumables
 * or hands non-consumables to the base handler.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using GooglePurchase = Prime31.GooglePurchase;
using GoogleSkuInfo = Prime31.GoogleSkuInfo; 

    public class AndroidPurchase : DRAVATROPurchaseManager
    {

        public AndroidPurchase()
        {

        }

        /// <summary>
        /// All three flags must be set, which only happens after init and an inventory query.
        /// Otherwise the call is silently ignored and no failure event is raised.
        /// </summary>
        public override void BuyItem(string aProductId)
        {
            if (!mInitialized)
                return;

            if (!mInventoryLoaded)
                return;

            if (!mBillingSupported)
                return;

            Prime31.GoogleIAB.purchaseProduct(aProductId);

        }

        public override void RestorePurchases()
        {
            if (!mInitialized)
                return;
            if (!mBillingSupported)
                return;

            var productList = new List<string>(mProductInventory.Keys);
            string[] itemSkuArray = productList.ToArray();
           
            // Subscribes right before querying. OnInventoryLoaded removes itself, so repeated
            // restores do not stack handlers.
            Prime31.GoogleIABManager.queryInventorySucceededEvent += OnInventoryLoaded;
            Prime31.GoogleIAB.queryInventory(itemSkuArray);

        }
        protected override void InitializeAbstract()
        {
            
            _25kItemProductId = "get25k";                    
            _75kItemProductId = "get75k";                    
            _250kItemProductId = "get250k";                  
            _750kItemProductId = "get750k";                  
            _2000kItemProductId = "get2000k";                
            _25GoldProductId = "get25gold";                  
            _75GoldProductId = "get75gold";                  
            _250GoldProductId = "get250gold";                
            _750GoldProductId = "get750gold";                
            _2000GoldProductId = "get2000gold";              
            _keyItemPoductID = "key";                        
            _cashDoublerItemProductId = "cashdoubler";   
            _removeAdsItemProductId = "rmads";
            _extraLifeItemProductId = "extralife";
            _starterKit = "starterkit";

            // Every SKU that can be bought or restored must be a key here, because _OnPurchased
            // indexes this table directly. The constructor flag separates the first eleven entries
            // from the last four.
            mProductInventory = new Dictionary<string, ProductDetails>();
            mProductInventory.Add(_25kItemProductId, new ProductDetails (true));
            mProductInventory.Add(_75kItemProductId, new ProductDetails (true));
            mProductInventory.Add(_250kItemProductId, new ProductDetails (true));
            mProductInventory.Add(_750kItemProductId, new ProductDetails (true));
            mProductInventory.Add(_2000kItemProductId, new ProductDetails (true));
            mProductInventory.Add(_25GoldProductId, new ProductDetails (true));
            mProductInventory.Add(_75GoldProductId, new ProductDetails (true));
            mProductInventory.Add(_250GoldProductId, new ProductDetails (true));
            mProductInventory.Add(_750GoldProductId, new ProductDetails (true));
            mProductInventory.Add(_2000GoldProductId, new ProductDetails (true));
            mProductInventory.Add(_keyItemPoductID, new ProductDetails (true));
            mProductInventory.Add(_cashDoublerItemProductId, new ProductDetails (false));
            mProductInventory.Add(_removeAdsItemProductId, new ProductDetails(false));
            mProductInventory.Add(_extraLifeItemProductId, new ProductDetails(false));
            mProductInventory.Add(_starterKit, new ProductDetails(false));

            // Handlers are attached before GoogleIAB.init is called, so they are in place when the
            // plugin reports back.
            Prime31.GoogleIABManager.purchaseSucceededEvent += OnPurchased;
            Prime31.GoogleIABManager.consumePurchaseSucceededEvent += OnConsumed;
            Prime31.GoogleIABManager.purchaseFailedEvent += OnPurchaseFailed;
            Prime31.GoogleIABManager.consumePurchaseFailedEvent += OnConsumeFailed;
            // The first inventory query starts only here, so if billing is never reported
            // supported, mInventoryLoaded stays false and BuyItem never proceeds.
            Prime31.GoogleIABManager.billingSupportedEvent += () =>
                {
                    
                    mBillingSupported = true;

                    var productList = new List<string>(mProductInventory.Keys);
                    string[] itemSkuArray = productList.ToArray();

                    Prime31.GoogleIABManager.queryInventorySucceededEvent += OnInventoryLoaded;
                    Prime31.GoogleIAB.queryInventory(itemSkuArray);

                };
            Prime31.GoogleIAB.init(DRAVATROStringKeys.Instance.GoogleInAppPublicKey);
        }
        void OnInventoryLoaded(List<GooglePurchase> aPurchaseList, List<GoogleSkuInfo> aSkuList)
        {
            // One-shot handler: removing itself keeps a later query from running it twice.
            Prime31.GoogleIABManager.queryInventorySucceededEvent -= OnInventoryLoaded;
            bool shouldRetry = false;
            for (int i = 0; i < aSkuList.Count; i++)
            {
                GoogleSkuInfo lGoogleSKu = aSkuList[i];
                if (mProductInventory.ContainsKey(lGoogleSKu.productId))
                {
                    ProductDetails productDetails = mProductInventory[lGoogleSKu.productId];
                    productDetails.SKU = lGoogleSKu.productId;
                    // Keeps the title text before the first '(' and trims trailing spaces, so "75
                    // GOLD (Game)" becomes "75 GOLD".
                    productDetails.title = lGoogleSKu.title.Split(new char[] { '(' })[0].TrimEnd(new char[] { ' ' });
                    productDetails.description = lGoogleSKu.description;
                    productDetails.priceAmountMicros = lGoogleSKu.priceAmountMicros;
                    productDetails.priceCurrencyCode = lGoogleSKu.priceCurrencyCode.ToUpper();
                    // Converts micros to a decimal: 7990000 / 1000L is 7990, then / 1000f gives
                    // 7.99, so price becomes e.g. "EUR 7.99".
                    productDetails.price = productDetails.priceCurrencyCode + " " + (lGoogleSKu.priceAmountMicros / 1000L / 1000f).ToString();
                    // For titles containing CASH or GOLD, Value comes from the digits in the
                    // description and is left unchanged if TryParse fails. Titles containing KEY
                    // get 1, and any other title keeps its existing Value.
                    if (lGoogleSKu.title.Contains("CASH") || lGoogleSKu.title.Contains("GOLD"))
                    {
                        string lNumber = DRAVATROSingletone<DRAVATROUtils>.Instance.GetNumerics(lGoogleSKu.description);
                        int result = -1;
                        if (int.TryParse(lNumber, out result))
                        {
                            productDetails.Value = result;
                        }
                    }
                    else if (lGoogleSKu.title.Contains("KEY"))
                    {
                        productDetails.Value = 1;
                    }

                    productDetails.Valid = true;

                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROPurchaseManager googleSKu.priceAmountMicros : " + lGoogleSKu.priceAmountMicros);
                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROPurchaseManager googleSKu.price : " + lGoogleSKu.price);
                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROPurchaseManager productDetails.Value : " + productDetails.Value.ToString());
                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROPurchaseManager productDetails.price : " + productDetails.price.ToString());
                }
                else
                {
                    DRAVATROSingletone<DRAVATROUtils>.Instance.Log("DRAVATROPurchaseManager unknown product is retreived from store");
                    // A SKU not in the table marks the whole result as incomplete.
                    shouldRetry = true;
                }
            }
            
            // Owned purchases are replayed with fromRestore true only when every returned SKU was
            // known. Otherwise mInventoryLoaded keeps its earlier value, and the event reports
            // that value either way.
            if (!shouldRetry)
            {
                for (int i = 0; i < aPurchaseList.Count; i++)
                {
                    _OnPurchased(aPurchaseList[i],true);
                }
                mInventoryLoaded = true;
            }
            ThrowOnInventoryLoadedEvent(mInventoryLoaded);
        }

        void OnPurchased(GooglePurchase aPurchase)
        {
            _OnPurchased(aPurchase, false);
        }
        /// <summary>
        /// aPurchase.productId must be a key of mProductInventory, since the indexer throws
        /// otherwise. A consumable is consumed on the store and granted in the same step, without
        /// waiting for OnConsumed.
        /// </summary>
        void _OnPurchased(GooglePurchase aPurchase, bool fromRestore)
        {
            if (mProductInventory[aPurchase.productId].isConsumable)
            {
                Prime31.GoogleIAB.consumeProduct(aPurchase.productId);
                handleConsumablePurchasedProduct(aPurchase.productId);
            }
            else
            {
                handleNonConsumablePurchasedProduct(aPurchase.productId, fromRestore);
            }
        }

        void OnConsumed(GooglePurchase aPurchase)
        {
        }

        /// <summary>
        /// Purchase and consume failures raise the same argument-less failure event, so listeners
        /// cannot tell them apart.
        /// </summary>
        void OnPurchaseFailed(string aResultMessage, int aResponse)
        {
            ThrowOnProductPurchaseFailedEvent();
        }

        void OnConsumeFailed(string aResultMessage)
        {
            ThrowOnProductPurchaseFailedEvent();
        }
    }
