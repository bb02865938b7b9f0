/*
 * Helpers for a video order kept in the session shopping cart. Values from a State (viewing order,
 * theme, music, title, footage capture) are copied either into order-line attributes of the
 * product whose tag matches the video product ID, or into a string dictionary of display
 * properties. Charges are added, found and removed by ID under the fixed destination EIA, and
 * adding one replaces an earlier charge with that ID. Prices come from PricingHelper and
 * PriceableItem lookups and are summed and formatted as currency strings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.DestinationSupport;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.AppObjects
{
    public class YesVideoCartHelper
    {
        private LoggingHelper _logger;

        public YesVideoCartHelper()
        {
            _logger = new LoggingHelper("YesVideoCartHelper");
        }

        /// <summary>
        /// Scans every product and returns the last one whose ProductTag equals product, or null
        /// when none does; each entry is cast to IProductInfo17, so an entry of another type
        /// throws.
        /// </summary>
        public IProductInfo17 GetProductFromCart(IShoppingCart cart, string product)
        {
            IProductInfo17 _prod = null;
            for (int i = 0; i < cart.NumberOfProducts; i++)
            {
                IProductInfo17 _temp = (IProductInfo17) cart[i];
                if (_temp.ProductTag.Equals(product))
                {
                    _prod = _temp;
                }
            }
            return _prod;
        }

        public void ClearProductInputAttributes(IShoppingCart cart, string product)
        {
            IProductInfo17 _prod = this.GetProductFromCart(cart, product);
            if (_prod.EIAOrderLineProdAttributes.Count > 0)
            {
                ComplexProductAttributeCollection coll = _prod.EIAOrderLineProdAttributes;
            }
        }

        /// <summary>
        /// Appends one key/value attribute to the product's order line; the product must be in the
        /// cart.
        /// </summary>
        public void AddOrderLineProductAttribute(IShoppingCart cart, string product, string attributeKey, string value)
        {
            IProductInfo17 _prod = this.GetProductFromCart(cart, product);
            EIAOrderLineProdAttribute attr = new EIAOrderLineProdAttribute();
            attr.Key = attributeKey;
            attr.Value = value;
            _prod.EIAOrderLineProdAttributes.AddComplexProductAttribute(attr);
        }

        /// <summary>
        /// Sets service level 1 on the product, then copies optional state values into order-line
        /// attributes. Each value is read in its own try block, so a failed lookup is logged and
        /// the remaining attributes are still added. SEQUENCE and CAPTUREALLFOOTAGE are skipped
        /// when empty, the others only when null.
        /// </summary>
        public void UpdateProductAttributesFromState(State state, IShoppingCart cart, YESVideoHelper helper)
        {
            string product = helper.GetYesProductIdFromState(state);

            _logger.LogInfo("UpdateProductAttributesFromState: Product = " + product);

            IProductInfo17 _prod = this.GetProductFromCart(cart, product);
            _prod.SetAttribute("serviceLevel", 1);

            string val = null;
            try
            {
                val = (String)state["YES_ViewingOrder"];
                if (!string.IsNullOrEmpty(val))
                {
                    this.AddOrderLineProductAttribute(cart, product, "SEQUENCE", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting SEQUENCE from state: " + e.ToString());
            }

            try
            {
                // Base quantity comes from the helper's product data, not from state.
                val = helper.GetProductBaseQty(product);
                if (val != null)
                {
                    this.AddOrderLineProductAttribute(cart, product, "BASEQUANTITY", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting BASEQUANTITY from state: " + e.ToString());
            }

            try
            {
                val = (String)state["themeType"];
                if (val != null)
                {
                    this.AddOrderLineProductAttribute(cart, product, "THEME", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting THEME from state: " + e.ToString());
            }

            try
            {
                val = (String) state["BkgdMusic"];
                // A music choice that has charge text is replaced by that text; any other value is
                // stored as is.
                if (val != null && helper.MusicChargeTextContainsKey(val))
                {
                    val = helper.GetMusicChargeText(val);
                }
                
                if (val != null)
                {
                    this.AddOrderLineProductAttribute(cart, product, "MUSIC", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting MUSIC from state (optional for film and ok/not optional for videotape): " + e.ToString());
            }

            try
            {
                val = (String)state["dvdTitleText"];
                if (val != null)
                {
                    this.AddOrderLineProductAttribute(cart, product, "TITLE", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting TITLE from state (optional for film and ok/not optional for videotape): " + e.ToString());
            }

            try
            {
                val = (String)state["CaptureAllFootage"];
                if (!string.IsNullOrEmpty(val))
                {
                    this.AddOrderLineProductAttribute(cart, product, "CAPTUREALLFOOTAGE", val);
                }
            }
            catch (Exception e)
            {
                _logger.LogErr("Exception getting CAPTUREALLFOOTAGE from state (available only for videotape): " + e.ToString());
            }
        }

        /// <summary>
        /// Builds display properties from state. One try block covers all of them, so an exception
        /// stops the list and the entries added so far are returned. Service, Title and
        /// ItemsSubmitted are added even when null, which Dictionary allows.
        /// </summary>
        public Dictionary<string, string> SetupYesVideoPropertyList(State state)
        {
            Dictionary<string,string> _yesVideoPropertyList = new Dictionary<string,string>();

            try
            {
                // Set up YesVideo property fields (Service, Title, Music, etc)  
                string val = null;
                //Service platinum or gold
                val = (String) state["inputType"];
                _yesVideoPropertyList.Add("YesVideo.Service", val);

                val = (String) state["YES_ViewingOrder"];
                if (!string.IsNullOrEmpty(val))
                {
                    _yesVideoPropertyList.Add("YesVideo.Sequence", val);
                }

                //Theme type
                val = (String)state["themeType"];
                if (!string.IsNullOrEmpty(val))
                {
                    _yesVideoPropertyList.Add("YesVideo.Theme", val);
                }
            
                // Music
                try
                {
                    // Music has its own try, so a missing value (Equals on null throws) is skipped
                    // without ending the list. The original-audio key is replaced by the text
                    // found under that key plus .reciept.
                    val = (String)state["BkgdMusic"];
                    if (val.Equals("YesVideo.FormYesMusic.UseOrigAudio"))
                    {
                        val += ".reciept";
                        val = MediaSupport.Instance.GetTextString(val);
                    }
                    _yesVideoPropertyList.Add("YesVideo.Music", val);
                }
                catch
                {
                }

                // Title
                val = (String) state["dvdTitleText"];
                _yesVideoPropertyList.Add("YesVideo.Title", val);

                // CaptureAllFootage
                val = (String)state["CaptureAllFootage"];
                if (val != null)
                {
                    _yesVideoPropertyList.Add("YesVideo.CaptureAllFootage", val);
                }
                val = (String)state["TotalSourceItemsSubmitted"];
                _yesVideoPropertyList.Add("YesVideo.ItemsSubmitted", val);


            }
            catch (Exception e)
            {
                // exception, ignore
            }

            return _yesVideoPropertyList;
        }

        /// <summary>
        /// True only when output-immediacy is exactly yes-video, compared case-sensitively; a
        /// missing key or any lookup error gives false.
        /// </summary>
        public bool isYesVideoApp(State state)
        {
            try
            {
                string _output_immediacy = state["output-immediacy"] as string;
                if (_output_immediacy != null && _output_immediacy.Equals("yes-video"))
                {
                    return true;
                }
            }
            catch (Exception e)
            {
            }
            return false;
        }

        /// <summary>
        /// Removes a charge with the same ID first, so calling this twice leaves one charge
        /// carrying the newer quantity. Destination and quantity are set on the charge itself,
        /// apart from any product.
        /// </summary>
        public void addChargeToCart(IShoppingCart shoppingCart, string chargeId, int qty)
        {
            this.RemoveChargeFromCart(shoppingCart, chargeId);

            Charge ch = new Charge(chargeId);

            // Need to set the destination for the charge which is distinct from the item to which the charge is attached
            ch.ChargeDestinationTag = "EIA";

            // Need to set the quantity for the charge which is distinct from the item to which the charge is attached
            ch.NumberOfCopies = qty;
			
            IChargeCollection chargeCol = shoppingCart.Charges;

            chargeCol.AddCharge(ch);
        }

        public void RemoveChargeFromCart(IShoppingCart shoppingCart, string chargeId)
        {
            IChargeCollection chargeCol = shoppingCart.Charges;

            if (chargeCol != null)
            {
                // A negative index means no charge with this ID under EIA.
                Int32 index = chargeCol.FindCharge(chargeId, "EIA");

                if (index >= 0 && index <= chargeCol.Count)
                {
                    Charge chExist = chargeCol[index];
                    chargeCol.RemoveCharge(chExist);
                }
            }
        }

        public bool IsChargeInCart(IShoppingCart cart, string chargeId)
        {
            ICharge charge;
            return IsChargeInCart(cart, chargeId, out charge);
        }

        /// <summary>
        /// charge stays null unless found; exceptions from the cart give false.
        /// </summary>
        public bool IsChargeInCart(IShoppingCart cart, string chargeId, out ICharge charge)
        {
            bool _betweenAddsAndReturns = false;

            // Initialize the return value to nothing
            charge = null;

            try
            {
                IChargeCollection chargeCol = cart.Charges;

                if (chargeCol == null)
                    return false;

                Int32 index = chargeCol.FindCharge(chargeId,"EIA" );

                if (index >= 0 && index <= chargeCol.Count)
                {
                    // Return value is the charge being searched here
                    charge = chargeCol[index];

                    return true;
                }

                return false;
            }
            catch (Exception ee)
            {
                _betweenAddsAndReturns = false;
            }

            return _betweenAddsAndReturns;
        }

        /// <summary>
        /// Fetches the cart from the task's session and copies its products in cart order; Insert
        /// at Count appends.
        /// </summary>
        public ArrayList GetAllItemFromShoppingCart(State state)
        {
            ISession _session = SessionManager.Instance.GetTaskSession(state.TaskId);

            IShoppingCart _shoppingCartInstance = (IShoppingCart)_session.GetBusinessObject("shopping-cart");

            ArrayList _AllItemInCart = new ArrayList();

            for (int i=0; i < _shoppingCartInstance.NumberOfProducts; i++) 
            {
                IProductInfo _returnedItem = (IProductInfo)_shoppingCartInstance[i];
                _AllItemInCart.Insert(_AllItemInCart.Count, _returnedItem);
            }

            return _AllItemInCart;
        }


        /// <summary>
        /// Refreshes prices, then adds the amount of each charge whose line type is not Undefined.
        /// Unlike GetPriceFor, a zero total is still formatted rather than returned as null.
        /// Example: charges at 2.50 and 1.25 plus one Undefined give 3.75.
        /// </summary>
        public string GetPriceForCharges(PricingHelper pcHelper, string[] charges)
        {
            pcHelper.Refresh();
            decimal price = new decimal(0.0);
            PricingLineItem pli;
            foreach (string chStr in charges)
            {
                pli = pcHelper[chStr];
                if (pli.type != PricingLineItem.LineType.Undefined)
                {
                    price += pli.amount;
                }
            }

            if (price == new decimal(0.0))
            {
                return PricingHelper.FormatAmount(new decimal(0.0));
            }

            return PricingHelper.FormatAmount(price);
        }


        /*
         *  Sums prices from productsOrCharges and returns formated currency string
         */
        public string GetPriceFor(string[]productsOrCharges )
        {
            bool success;
            decimal price = new decimal(0.0);
            decimal localPrice = new decimal(0.0);
            // Items not found add nothing, and a zero total returns null. Example: an item at 3.00
            // plus one not found gives 3.00 formatted.
            foreach (string productOrCh in productsOrCharges)
            {
                localPrice = new decimal(0);
                success = GetPrice(productOrCh, ref localPrice);
                if (success)
                    price += localPrice;
            }
            if (price == new decimal(0.0))
                return null;
            else
                return PricingHelper.FormatAmount(price);
        }

        /// <summary>
        /// Looks the name up as an EIA priceable item, then falls back to scanning charge priceable
        /// items by ID, where the last match wins. The price is taken from band 0; true means an
        /// item was found, even when its price is zero.
        /// </summary>
        private bool GetPrice(string productName, ref decimal price)
        {
            bool isFound = false;
            // Reset so callers see zero when nothing is found.
            price = new decimal(0.0);
            string destination = "EIA";

            PriceableItem pItem = PricingHelper.GetPriceableItem(productName, destination);
            if (pItem == null)
            {
                //Print.SelectPrice case
                PriceableItem[] pItems = PriceableItem.GetChargePriceableItems();
                foreach (PriceableItem pI in pItems)
                {
                    if (pI.ID.Equals(productName))
                    {
                        isFound = true;
                        pItem = pI;
                    }
                }

                if (!isFound)
                    return isFound;
            }

            int upsellIndex = 0, priceIndex = 0;
            decimal upsellPrice = new decimal(0.0);
            pItem.GetPriceBandInfo(0, ref upsellIndex, ref priceIndex, ref price, ref upsellPrice);

            return true;
        }

        /*
         * gets price of priceTag qty times and returns price string including currency
         */
        public string GetPrice(string productName, int qty)
        {
            // Returns null for unknown or zero-priced items; otherwise the unit price times qty,
            // e.g. 1.25 * 3 = 3.75.
            decimal price = new decimal(0);
            bool success = GetPrice(productName, ref price);
            if (!success || price == new decimal(0.0))
                return null;
            price *= (decimal)qty;
            return PricingHelper.FormatAmount(price);
        }

        /*
        * gets price of priceTag and returns price string including currency
        */
        public string GetPrice(string productName)
        {
            // Same rules as the qty overload, for a single unit.
            decimal price = new decimal(0);
            bool success = GetPrice(productName, ref price);
            if (!success || price == new decimal(0.0) )
                return null;
            return PricingHelper.FormatAmount(price);
        }

    }
}
