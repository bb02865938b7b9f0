/*
 * Extends the platform shopping cart so each successful add or remove of a product or item updates
 * per-destination and per-product reference counts. These counts are handed, with the cart's
 * charges, to a destination charge manager. Init has to run before this tracking works: it creates
 * the manager, turns tracking off when no destination charges exist, and puts each discount that
 * needs no code into the cart and marks it used. The cart also exposes its discount manager and
 * reads from configuration whether to use the lite cart conversion.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.DiscountManagers;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace Velneto.PM.ShoppingCart
{
    public interface ICartConversionSupport
    {
        bool UseConvertCartLite { get; }
    }

    [Serializable]
    public class KpkShoppingCart : Velneto.RetailPlatform.ShoppingCart.ShoppingCart, INeedInit, ICartConversionSupport
    {
        /// <summary>
        /// These fields are excluded from serialization. The ones Init sets stay null in a
        /// deserialized cart until Init is called again, and the count update returns early while
        /// the manager is null.
        /// </summary>
        [NonSerialized]
        private ISession _session;
        /// <summary>
        /// Counts of cart entries per destination tag; entries are created at zero and kept when
        /// they fall back to zero.
        /// </summary>
        [NonSerialized]
        private Hashtable _destinationReferences;
        /// <summary>
        /// Counts of cart entries per product tag, kept the same way as the destination counts.
        /// </summary>
        [NonSerialized]
        private Hashtable _uniqueProductIdenifierReferences;
        [NonSerialized]
        private IDestinationChargeMgmt _destChargeMgr;
        [NonSerialized]
        private ActiveDiscountMgr _discountMgr;
        [NonSerialized]
        private Velneto.RetailPlatform.Logging.LoggingHelper _logger;

        public KpkShoppingCart()
        {
            _logger = new Velneto.RetailPlatform.Logging.LoggingHelper("KpkShoppingCart");
        }

        public void Init(ISession ssn)
        {
            _session = ssn;
            _destChargeMgr = new BralarenDestinationChargeMgr();  
            _destChargeMgr.Init();
            if (_destChargeMgr.DestinationChargesExist == true)
            {
                _destinationReferences = new Hashtable();
                _uniqueProductIdenifierReferences = new Hashtable();
            }
            else
            {
                // With the manager null, each later count update returns at once, so adds and
                // removes change no charges.
                _destChargeMgr = null;
                _destinationReferences = null;
            }

            try
            {
                string className;
                className = ReceiptSettingHelper.BarcodeName;

                _discountMgr = new ActiveDiscountMgr(className);

                List<string> discounts = new List<string>();
                IEnumerable<IDiscount2> discToBeApplied = _discountMgr.GetDiscountsThatDoNotRequireCodes;
                foreach (IDiscount2 d in discToBeApplied)
                {
                    // Each discount is added to the cart and its name collected; marking as used
                    // happens in a separate loop after the enumeration has finished.
                    Discounts.AddDiscount(d);
                    discounts.Add(d.Name);
                }

                foreach (string discName in discounts)
                {
                    _discountMgr.MarkUsed(discName);
                }
            }
            catch (Exception dsfErr)
            {
                // A failure here is logged and not rethrown, so Init completes with the
                // destination setup already done, and discounts added before the failure stay in
                // the cart.
                _logger.LogErr("Exception evaluating active discount objects to add to the shopping cart: " + dsfErr.ToString());
            }

        }

        public override bool AddProduct(IProductInfo product)
        {
            // Counts are updated only when the base cart accepts the product, so a rejected add
            // leaves them unchanged; the other add and insert overrides follow the same pattern.
            bool rc = base.AddProduct(product);
            if (rc == true)
            {
                UpdateDestinationReferencesAndCharges(product, true);
            }

            return rc;
        }

        public override bool AddItem(IShoppingCartItem product)
        {
            bool rc = base.AddItem(product);
            if (rc == true)
            {
                UpdateDestinationReferencesAndCharges(product.ProductTag, product.ProductDestinationTag, true);
            }

            return rc;
        }

        public override bool AddProductBefore(int existingProductIndex, IProductInfo newProduct)
        {
            bool rc = base.AddProductBefore(existingProductIndex, newProduct);
            if (rc == true)
            {
                UpdateDestinationReferencesAndCharges(newProduct, true);
            }

            return rc;
        }


        public override bool InsertProductAfter(int existingProductIndex, IProductInfo newProduct)
        {
            bool rc = base.InsertProductAfter(existingProductIndex, newProduct);
            if (rc == true)
            {
                UpdateDestinationReferencesAndCharges(newProduct, true);
            }

            return rc;
        }

        public override bool InsertProductBefore(int existingProductIndex, IProductInfo newProduct)
        {
            bool rc = base.InsertProductBefore(existingProductIndex, newProduct);
            if (rc == true)
            {
                UpdateDestinationReferencesAndCharges(newProduct, true);
            }

            return rc;
        }

        public override IProductInfo RemoveProduct(IProductInfo productToRemove)
        {
            // Counts change only when the base returns a removed product, and they use the
            // argument's tags, not the returned object's.
            IProductInfo rc = base.RemoveProduct(productToRemove);
            if (rc != null)
            {
                UpdateDestinationReferencesAndCharges(productToRemove, false);
            }

            return rc;
        }

        public override IShoppingCartItem RemoveItem(IShoppingCartItem productToRemove)
        {
            IShoppingCartItem rc = base.RemoveItem(productToRemove);
            if (rc != null)
            {
                // Items are counted by their own product and destination tags, matching AddItem.
                UpdateDestinationReferencesAndCharges( productToRemove.ProductTag, productToRemove.ProductDestinationTag, false);
            }

            return rc;
        }

        public override void SortCart(IComparer comparer)
        {
            base.SortCart(comparer);
        }

        protected void UpdateDestinationReferencesAndCharges(IProductInfo prodInfo, bool addDestination)
        {
            String destination = prodInfo.ProductDestinationTag;
            String uniqueProdIdentifier = prodInfo.ProductTag;

            UpdateDestinationReferencesAndCharges(uniqueProdIdentifier, destination, addDestination);
        }

        protected void UpdateDestinationReferencesAndCharges(String productId, String destination, bool addDestination)
        {
            if (_destChargeMgr == null)
                return;

            // A product without a destination tag is not counted at all, neither for its
            // destination nor for its product.
            if (_destinationReferences == null || _destChargeMgr == null || destination == null)
                return;

            if (_destinationReferences[destination] == null)
                _destinationReferences.Add(destination, 0);

            // Example: two adds to destination X leave its count at 2, and one remove brings it
            // back to 1; a remove before any add would leave -1.
            int count = (int) _destinationReferences[destination];
            if (addDestination == true)
                count++;
            else
                count--;

            _destinationReferences[destination] = count;

            if (_uniqueProductIdenifierReferences[productId] == null)
            {
                _uniqueProductIdenifierReferences.Add(productId, 0);
            }

            int productCount = (int)_uniqueProductIdenifierReferences[productId];
            if (addDestination == true)
                productCount++;
            else
                productCount--;

            _uniqueProductIdenifierReferences[productId] = productCount;

            // The manager receives the full tables and the cart's charge collection after every
            // single change.
            _destChargeMgr.UpdateCharges(base.Charges, _destinationReferences, _uniqueProductIdenifierReferences);
        }

        public ActiveDiscountMgr GetDiscountMgr()
        {
            return _discountMgr;
        }
        #region ICartConversionSupport Members

        public bool UseConvertCartLite
        {
            get
            {
                // The setting is read from configuration on each access and is not cached.
                return Velneto.RetailPlatform.Config.Cfg.GetBool(@"AppObjectsSettings\BralarenShoppingCart", @"Use Convert To Order Lite");
            }
        }

        #endregion
    }
}
