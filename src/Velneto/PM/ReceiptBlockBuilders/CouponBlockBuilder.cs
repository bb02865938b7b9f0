/*
 * Builds the coupon section of a kiosk receipt by registering named line handlers that each turn
 * one coupon line into receipt nodes. DoBeginComposeReceipt decides whether the coupon prints: it
 * must be enabled and the order must reach the pricing threshold. It also caches the limitation
 * texts that the handlers later read, so it has to run before them. Each handler returns null when
 * the coupon is off, and otherwise a list of nodes that may be empty. Text, prices and barcode
 * data all come from one shared CouponHelper instance.
 */
using System;
using System.Collections;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;

namespace Velneto.PM.ReceiptBlockBuilders
{
	/// <summary>
	/// Kiosk Receipt Printing
	/// </summary>
	public class CouponBlockBuilder : KioskBlockBuilder
	{
        private string _pictureMakerOrderUPC;
        private string _code128pictureMakerOrderUPC;
        /// <summary>
        /// Gate set in DoBeginComposeReceipt and checked first by every coupon handler, so nothing
        /// coupon-related is produced until it is true.
        /// </summary>
        private bool _printCoupon;

        /// <summary>
        /// Used by CouponImageHandler to turn an image's alternate text into a localized string.
        /// </summary>
        private IMediaSupport _mm = MediaSupport.Instance;
        private CouponHelper _coup = new CouponHelper();
        /// <summary>
        /// Maps the five CouponLimitation line names to their texts, so one handler can serve all
        /// five lines by looking up its own line name.
        /// </summary>
        private Hashtable _couponLimitations = new Hashtable();

        public CouponBlockBuilder()
        {
        }

        protected override void AddLineHandlers()
        {
            // Registers the base class handlers first, so receipt layouts can mix base line names
            // with the coupon ones below.
            base.AddLineHandlers ();

            _lineHandlerDelegates.Add("CouponSeparator", new LineHandlerDelegate(CouponSeparatorHandler));
            _lineHandlerDelegates.Add("CouponMiniSeparator", new LineHandlerDelegate(CouponMiniSeparatorHandler));
            _lineHandlerDelegates.Add("CouponItem", new LineHandlerDelegate(CouponItemHandler));
            _lineHandlerDelegates.Add("CouponValue", new LineHandlerDelegate(CouponValueHandler));
            _lineHandlerDelegates.Add("CouponPromotionalBarcode", new LineHandlerDelegate(CouponPromotionalBarcodeHandler));
            _lineHandlerDelegates.Add("CouponValidDate", new LineHandlerDelegate(CouponValidDateHandler));
            // All five limitation lines share CouponLimitationHandler, which tells them apart only
            // by the lineName it receives.
            _lineHandlerDelegates.Add("CouponLimitation1", new LineHandlerDelegate(CouponLimitationHandler));
            _lineHandlerDelegates.Add("CouponLimitation2", new LineHandlerDelegate(CouponLimitationHandler));
            _lineHandlerDelegates.Add("CouponLimitation3", new LineHandlerDelegate(CouponLimitationHandler));
            _lineHandlerDelegates.Add("CouponLimitation4", new LineHandlerDelegate(CouponLimitationHandler));
            _lineHandlerDelegates.Add("CouponLimitation5", new LineHandlerDelegate(CouponLimitationHandler));
            _lineHandlerDelegates.Add("CouponStaffDirections", new LineHandlerDelegate(CouponStaffDirectionsHandler));
            _lineHandlerDelegates.Add("CouponBlank", new LineHandlerDelegate(CouponBlankHandler));
            _lineHandlerDelegates.Add("CouponImage", new LineHandlerDelegate(CouponImageHandler));
        }

        protected override void DoBeginComposeReceipt()
        {
            PricingHelper ph = null;
            bool thresholdReached = false;
            // Any exception from the cast or the threshold check is swallowed, which leaves
            // thresholdReached false and so suppresses the coupon instead of failing the receipt.
            try 
            {
                ph = (PricingHelper)_blockBuilderData[BlockBuilderHelper.PRICING_HELPER_KEY];

                // A missing pricing helper also leaves thresholdReached false.
                if (null != ph)
                {
                    thresholdReached = _coup.reachThreshold(ph);
                }
            }
            catch(Exception)
            {
            }

            // The coupon prints only when both conditions hold; for example, an enabled coupon
            // whose threshold is not reached gives false, and so does a reached threshold on a
            // disabled coupon.
            _printCoupon = _coup.CouponEnabled ? thresholdReached : false;
            // Clearing first is required because Hashtable.Add throws on a duplicate key, so
            // composing a second receipt with the same builder would otherwise fail.
            _couponLimitations.Clear();
            _couponLimitations.Add("CouponLimitation1", _coup.Limitation1);
            _couponLimitations.Add("CouponLimitation2", _coup.Limitation2);
            _couponLimitations.Add("CouponLimitation3", _coup.Limitation3);
            _couponLimitations.Add("CouponLimitation4", _coup.Limitation4);
            _couponLimitations.Add("CouponLimitation5", _coup.Limitation5);
            _pictureMakerOrderUPC = _coup.CouponBarcode;
            _code128pictureMakerOrderUPC = _coup.CouponBarcode;
        }

        private ArrayList CouponSeparatorHandler(string lineName)
		{
            // Returning null, not an empty list, is how every coupon handler signals that the
            // coupon is switched off for this receipt.
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            string displayForPrint = "************************";
            string format = _textLineAttributes._format;
            tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));

            return tempNodesList;
		}

		private ArrayList CouponMiniSeparatorHandler(string lineName)
		{
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            // This "mini" separator string is longer than the one CouponSeparatorHandler prints,
            // despite its name.
            string displayForPrint = "************************************************";
            string format = _textLineAttributes._format;
            tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));

            return tempNodesList;
		}

		private ArrayList CouponBlankHandler(string lineName)
		{
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            string displayForPrint = "  ";
            string format = _textLineAttributes._format;
            tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));

            return tempNodesList;
		}

        private ArrayList CouponItemHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            string displayForPrint = _coup.CouponProductString;
            // A null or empty product text gives an empty list, so only this line is dropped while
            // the rest of the coupon still prints.
            if (null != displayForPrint && "" != displayForPrint)
            {
                string format = _textLineAttributes._format;
                tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));
            }

            return tempNodesList;
        }

        private ArrayList CouponValueHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            PriceableItem priceCheck = new PriceableItem(_coup.CouponProduct);
			decimal unitPrice = new decimal(0);
			int priceBand = 0;
			int priceBandCount = 0;
			decimal priceBandMaxUnits = new decimal(0);
			// Reads the price from band 0 of the coupon product; only unitPrice is used
			// afterwards.
			priceCheck.GetPriceBandInfo(0, ref priceBand, ref priceBandCount, ref unitPrice, ref priceBandMaxUnits);
            string[] ss = new string[1];
            decimal itemsQuantity = (decimal)_coup.CouponProductQuantity;
            // The printed value is unit price times coupon quantity, e.g. a unit price of 2.50 and
            // a quantity of 3 give the formatted amount of 7.50.
            ss[0] = PricingHelper.FormatAmount(unitPrice * itemsQuantity);
            // Substitutes the formatted amount into the coupon value text template, in the primary
            // language.
            string displayForPrint = MediaSupport.Instance.GetTextStringSubst(_coup.CouponValueString, ss, Languages.Primary);

            string format = _textLineAttributes._format;
            tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));

            return tempNodesList;
        }

        private ArrayList CouponPromotionalBarcodeHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            IReceiptLineNode displayForPrint = null;
            ArrayList tempList = new ArrayList();

            displayForPrint = CreatePromotionBarcode();
            // CreatePromotionBarcode returns null when the coupon has no barcode data, which
            // leaves an empty list rather than null.
            if (null != displayForPrint)
            {
    			tempList.Add(displayForPrint);
            }

            return tempList;
        }

        private ArrayList CouponValidDateHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            // The expiration text is printed as returned; a null or empty value drops the line.
            string displayForPrint = _coup.getCouponExpirationDate();
            if (null != displayForPrint && "" != displayForPrint)
            {
                string format = _textLineAttributes._format;
                tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));
            }

            return tempNodesList;
        }

        private ArrayList CouponLimitationHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            // The lookup key is the registered line name, matching the keys added in
            // DoBeginComposeReceipt; Hashtable gives null for a missing key, which yields an empty
            // list.
            string displayForPrint = (string)_couponLimitations[lineName];
            if (null != displayForPrint && "" != displayForPrint)
            {
                string format = _textLineAttributes._format;
                tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));
            }

            return tempNodesList;
        }

        private ArrayList CouponStaffDirectionsHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            string displayForPrint = "";

            // Directions containing a brace are treated as a template and filled with the band-0
            // unit price; unlike CouponValueHandler, the price is not multiplied by the quantity.
            if (_coup.Directions.IndexOf("{") >= 0)
            {
                PriceableItem priceCheck = new PriceableItem(_coup.CouponProduct);
                decimal unitPrice = new decimal(0);
                int priceBand = 0;
                int priceBandCount = 0;
                decimal priceBandMaxUnits = new decimal(0);
                priceCheck.GetPriceBandInfo(0, ref priceBand, ref priceBandCount, ref unitPrice, ref priceBandMaxUnits);
                string[] ss = new string[1];
                ss[0] = PricingHelper.FormatAmount(unitPrice);
                displayForPrint = MediaSupport.Instance.GetTextStringSubst(_coup.Directions, ss, Languages.Primary);
            }
            else
            {
                // Directions without a brace are printed verbatim, with no price lookup.
                displayForPrint = _coup.Directions;
            }

            if (null != displayForPrint && "" != displayForPrint)
            {
                string format = _textLineAttributes._format;
                tempNodesList.AddRange(this.CreateTextNodes(format, displayForPrint));
            }

            return tempNodesList;
        }

        private ArrayList CouponImageHandler(string lineName)
        {
            if (false == _printCoupon)
            {
                return null;
            }
            
            ArrayList tempNodesList = new ArrayList();

            // The image node is built from the layout for this line name; its alternate text is
            // treated as a text key and replaced below with the localized string.
            ImageLineNode imgLineNote = (ImageLineNode)this.CreateImageNode(lineName);
            string temp = _mm.GetTextString(imgLineNote.AlternateText, Languages.Primary);
            imgLineNote.AlternateText = temp;
            tempNodesList.Add(imgLineNote);

            return tempNodesList;
        }

        // Helper routine for creating barcode
        private IReceiptLineNode CreatePromotionBarcode()
        {
            string barcodeData = _coup.CouponBarcode;
            BarcodeNodeBase result = null;

            // With no barcode data, no node is built and the method returns null.
            if (null != barcodeData && "" != barcodeData)
            {
                string coupon_upc = null;
                try
                {
                    // If the UPC lookup throws, the raw coupon barcode data is encoded as it
                    // stands.
                    coupon_upc = PricingData.GetSingleton().GetUPC(barcodeData);
                }
                catch (Exception)
                {
                    coupon_upc = barcodeData;
                }

                // A barcode type set in this line's attributes takes precedence; only when it is
                // none of the three listed types does the global BarcodeMode decide.
                switch (this._barcodeAttributes._barCodeType)
                {
                    case BarCodeType.UPCA:
                        result = new UpcALineNode(_barcodeAttributes, coupon_upc);
                        break;
                    case BarCodeType.EAN13:
                        result = new Ean13LineNode(_barcodeAttributes, coupon_upc);
                        break;
                    case BarCodeType.ITF:
                        result = new ITFLineNode(_barcodeAttributes, coupon_upc);
                        break;
                    default:
                    {
                        if (ReceiptSettingHelper.BarcodeMode == BarcodeLineAttributes.BarcodeFormat.UPCA)
                        {
                            result = new UpcALineNode(_barcodeAttributes, coupon_upc);
                        }
                        else if (ReceiptSettingHelper.BarcodeMode == BarcodeLineAttributes.BarcodeFormat.EAN13)
                        {
                            result = new Ean13LineNode(_barcodeAttributes, coupon_upc);
                        }
                        else if (ReceiptSettingHelper.BarcodeMode == BarcodeLineAttributes.BarcodeFormat.ITF)
                        {
                            result = new ITFLineNode(_barcodeAttributes, coupon_upc);
                        }
                        else
                        {
                            // Any global mode other than UPCA, EAN13 or ITF produces a Code128
                            // barcode whose data is built from the configured UCC128 prefix and
                            // the coupon UPC.
                            Ucc128BarcodeHelper ucc128Helper = new Ucc128BarcodeHelper();
                            string _barcodeData = ucc128Helper.GenerateCode128Data(ReceiptSettingHelper.UCC128_Prefix, coupon_upc, 1, 0);
                            result = new Code128LineNode(_barcodeAttributes, _barcodeData);
                        }
                        break;
                    }
                }
            }
            // Null here means no barcode line is added; the caller then returns an empty list.
            return result;
        }
	}
}
