/*
 * Provides a purchase manager that needs no store connection, running the purchase flow on fixed
 * data. InitializeAbstract builds the same product table as the Google Play version. After a delay
 * it fills every entry with a hard-coded price, value and title, marks billing supported and
 * inventory loaded, and raises the inventory event. Once those flags are set, BuyItem waits
 * briefly and then grants the product through the same consumable and non-consumable handlers the
 * store path uses.
 */
using System.Collections.Generic;
using UnityEngine;
    public class SimulationPurchase : DRAVATROPurchaseManager
    {

        public SimulationPurchase()
        {

        }

        /// <summary>
        /// These are the same guards as the store version. Here mBillingSupported and
        /// mInventoryLoaded are set only by the delayed callback in InitializeAbstract, so calls
        /// made before it runs are dropped.
        /// </summary>
        public override void BuyItem(string aProductId)
        {
            if (!mInitialized)
                return;

            if (!mInventoryLoaded)
                return;

            if (!mBillingSupported)
                return;

            // The delay is hosted on the GameLoader singleton. The purchase completes after a
            // DelayedInvoke delay of 1f, with no user step in between.
            new DelayedInvoke(DRAVATROSingleManager<GameLoader>.Instance, 1f, delegate
                  {
                      onTransactionCompleteSimulation(aProductId);
                  });
        }

        public override void RestorePurchases()
        {
            if (!mInitialized)
                return;
            if (!mBillingSupported)
                return;
        }
        protected override void InitializeAbstract()
        {
            
            // Product ids are the same strings as in the Google Play version, so code comparing
            // against these fields behaves the same on both paths.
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

            // The keys and boolean flags match the Google Play table.
            // onTransactionCompleteSimulation indexes this table directly, so a bought id must be
            // one of these keys.
            mProductInventory = new Dictionary<string, ProductDetails>();
            mProductInventory.Add(_25kItemProductId , new ProductDetails (true));
            mProductInventory.Add(_75kItemProductId , new ProductDetails (true));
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

            if (mProductInventory.Count != 0)
            {

                // Filling the details is deferred by a DelayedInvoke delay of 5f hosted on the
                // DRAVATROStringKeys singleton. Until then products have no price or title, and
                // purchases are refused.
                new DelayedInvoke(DRAVATROSingleManager<DRAVATROStringKeys>.Instance, 5f, delegate
                  {
                      // Each key is matched against the id fields, and every current key has a
                      // branch, so each entry gets a price, Value and title.
                      var productList = new List<string>(mProductInventory.Keys);

                      for (int i = 0; i < productList.Count; i++)
                      {
                          // Counted products store the granted amount in Value, matching the
                          // number in the title, e.g. 25000 for the first cash pack and 25 for the
                          // first gold pack.
                          if (productList[i] == _25kItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = 25000;
                              mProductInventory[productList[i]].title = "25000 CASH";
                          }
                          else if (productList[i] == _75kItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 15.99";
                              mProductInventory[productList[i]].Value = 75000;
                              mProductInventory[productList[i]].title = "75000 CASH";
                          }
                          else if (productList[i] == _250kItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 31.99";
                              mProductInventory[productList[i]].Value = 250000;
                              mProductInventory[productList[i]].title = "250000 CASH";
                          }
                          else if (productList[i] == _750kItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 63.99";
                              mProductInventory[productList[i]].Value = 750000;
                              mProductInventory[productList[i]].title = "750000 CASH";
                          }
                          else if (productList[i] == _2000kItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 119.99";
                              mProductInventory[productList[i]].Value = 2500000;
                              mProductInventory[productList[i]].title = "2500000 CASH";
                          }
                          else if (productList[i] == _25GoldProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = 25;
                              mProductInventory[productList[i]].title = "25 GOLD";
                          }
                          else if (productList[i] == _75GoldProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 15.99";
                              mProductInventory[productList[i]].Value = 75;
                              mProductInventory[productList[i]].title = "75 GOLD";
                          }
                          else if (productList[i] == _250GoldProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 31.99";
                              mProductInventory[productList[i]].Value = 250;
                              mProductInventory[productList[i]].title = "250 GOLD";
                          }
                          else if (productList[i] == _750GoldProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 63.99";
                              mProductInventory[productList[i]].Value = 750;
                              mProductInventory[productList[i]].title = "750 GOLD";
                          }
                          else if (productList[i] == _2000GoldProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 119.99";
                              mProductInventory[productList[i]].Value = 2500;
                              mProductInventory[productList[i]].title = "2500 GOLD";
                          }
                          else if (productList[i] == _keyItemPoductID)
                          {
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = 1;
                              mProductInventory[productList[i]].title = "KEY";
                          }
                          else if (productList[i] == _cashDoublerItemProductId)
                          {
                              // Products without an amount get distinct negative Values, -1 to -4,
                              // instead of a count.
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = -1;
                              mProductInventory[productList[i]].title = "CASH DOUBLER";
                          }
                          else if (productList[i] == _removeAdsItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = -2;
                              mProductInventory[productList[i]].title = "REMOVE ADS";
                          }
                          else if (productList[i] == _extraLifeItemProductId)
                          {
                              mProductInventory[productList[i]].price = "TRY 7.99";
                              mProductInventory[productList[i]].Value = -3;
                              mProductInventory[productList[i]].title = "EXTRA LIFE";
                          }
                          else if (productList[i] == _starterKit)
                          {
                              mProductInventory[productList[i]].price = "TRY 15.99";
                              mProductInventory[productList[i]].Value = -4;
                              mProductInventory[productList[i]].title = "STARTER KIT";
                          }
                          // These fields are set for every key, including any key that matched no
                          // branch above.
                          mProductInventory[productList[i]].SKU = productList[i];
                          mProductInventory[productList[i]].description = "desc " + productList[i];

                          // There is no micro amount here, so priceAmountMicros is -1 rather than
                          // a derived value, and the price string is the only price information.
                          mProductInventory[productList[i]].priceAmountMicros = -1;
                          mProductInventory[productList[i]].priceCurrencyCode = "TRY";
                          mProductInventory[productList[i]].Valid = true;
                      }
                      // Setting both flags here lets BuyItem and RestorePurchases proceed from now
                      // on.
                      mBillingSupported = true;
                      mInventoryLoaded = true;
                      if (mInventoryLoaded)
                          RestorePurchases();

                      // Listeners get the inventory event with true once the table is filled.
                      ThrowOnInventoryLoadedEvent(mInventoryLoaded);
                  });
            }
        }

        /// <summary>
        /// Grants the product according to its consumable flag, passing fromRestore false for
        /// non-consumables as a completed store purchase would. Unlike the Google Play path, no
        /// consume call is made.
        /// </summary>
        protected void onTransactionCompleteSimulation(string productId)
        {
            bool ok = true;
            if (ok)
            {
                // The table indexer throws for an id not in mProductInventory, so BuyItem must be
                // given one of the keys added above.
                if (mProductInventory[productId].isConsumable)
                {
                    handleConsumablePurchasedProduct(productId);
                }
                else
                {
                    handleNonConsumablePurchasedProduct(productId, false);
                }
            }
            else
            {
                ThrowOnProductPurchaseFailedEvent();
            }
        }
    }
