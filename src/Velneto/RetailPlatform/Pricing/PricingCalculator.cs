/*
 * Prices an order and exposes the result as typed line items (products with their own charges and
 * promotions, order charges, order-level promotions, fees and taxes) plus three total rows, and
 * can write per-usage revenue back to the order. InitFromOrder or PutPricingInfo(object, bool)
 * casts the caller's object to the accessor interfaces and, by its pricing mechanism, either
 * copies prices already embedded in the order or gathers line items and per-priceable-item band
 * records, which are then priced by the RetailerPOS service or locally through IPricingData. Local
 * pricing runs in a fixed order (fees, band prices, own-priced charges, then taxes), each step
 * adding into shared running totals and order-level rate bases. GetLineItem reads the built lists,
 * rebuilding them first after Refresh, and the PutPricingInfo methods split each line's amount
 * over its usage infos and write whole hundredths through IOrderPricingRWAccessor.
 */
using System;
using System.Collections;

using System.Collections.Generic; // Used for Maps
using System.Runtime.InteropServices;
using System.Linq; // Used for list Translation

using Velneto.RetailPlatform.CriticalPathSolutions;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.ShoppingCart.Discount;

namespace Velneto.RetailPlatform.Pricing
{
    #region class PricingCalculator
    //! Calculates prices, taxes, fees, etc.
    /*! USAGE:
     * Transactions should use this object for pricing the order.
     * Call InitFromOrder() with the order, then read the line items with GetNumLineItems() and GetLineItem().
     * 
     * The options that can be set have default values, so you shouldn't normally need to set them.
     */
    #endregion

    [ClassInterface(ClassInterfaceType.None)]
    [Guid("E667B835-94FB-4e85-ADEA-60CA2C1ACDAD")]
    public class PricingCalculator : IPricingCalculator5, IPricingCalculator4, IPricingCalculator3, IPricingCalculator2, IPricingCalculator, IPricingCalculatorWriter, INonCOMPricingCalculator, IPricingCalculatorForDiscounts
    {
        #region private fields

        /// <summary>
        /// Reads the UseLocalPricing flag from the GeneralSettings configuration section on first
        /// access, with true as the default, and caches it in mbUseLocalPricing so later reads skip
        /// the configuration lookup. When the flag is false, RetailerPOS is obtained and the
        /// service prices the order, while the local line-item build and the revenue-writing
        /// methods return early without doing anything.
        /// </summary>
        bool UseLocalPricing
        {
            get
            {
                if ( !this.mbUseLocalPricing.HasValue )
                {
                    this.mbUseLocalPricing=
                        Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\",
                                  "UseLocalPricing",
                                   true);

                }
                return this.mbUseLocalPricing.Value;
 
            }


        }


        /// <summary>
        /// Counts the net amount, total tax and amount due rows that GetNumLineItems(LINE_ITEM_ALL)
        /// adds on top of the real line items; GetLineItem serves those three rows through the
        /// LINE_ITEM_NET_AMT, LINE_ITEM_TOTAL_TAX_AMT and LINE_ITEM_AMT_DUE cases.
        /// </summary>
        const int NUM_TOTALS_LINE_ITEMS = 3;

		#region Options
		/// <summary>
		/// Consulted only in InitLineItemsWhenPricingComesFmDBOrPOS: when it is true and the
		/// currency mode is UNITS_CURRENCY_MODE, no candidate taxes are loaded and the tax list is
		/// left empty, so the amount due gains no tax.
		/// </summary>
		bool m_bDoNotTaxWhenCurrencyModeIsUnits = true;  // Even if false, still don't tax points.
		/// <summary>
		/// Set through CalcDetailedLineItems. When true, the embedded path and
		/// FillInRemainingBandData register usage infos in m_ProdUniqueIdToUsageInfoMap, and
		/// FillInRemainingBandData also splits each product amount into per-usage contributions and
		/// unit prices; GetProductPricing finds nothing when it was false during the last build.
		/// </summary>
		bool m_bCalcDetailedLineItems;          // true if want individual amounts for each product instance.
		#endregion

		#region tracks dirty state and misc stuff


        /// <summary>
        /// Null until UseLocalPricing first reads the configuration; it holds the cached flag from
        /// then on for this instance.
        /// </summary>
        bool? mbUseLocalPricing=null;
        /// <summary>
        /// Kept separately from m_RetailerPOS being null, because null is also the valid result
        /// when local pricing is on; the flag stops the property from repeating the lookup.
        /// </summary>
        bool mbRetailerPOSInitialized = false;
        RetailerPOSCommands m_RetailerPOS;
        /// <summary>
        /// Lazily obtains the RetailerPOSCommands singleton, but only when UseLocalPricing is
        /// false, and stays null otherwise. InitOrderInfoWhenPricesComeFmDBOrPOS uses whether this
        /// is null to choose between pricing through the service and pricing locally with bands.
        /// </summary>
        RetailerPOSCommands RetailerPOS
        {
            get
            {
                // Only call our static method the first time to avoid thead contention
                if ( !this.mbRetailerPOSInitialized )
                {
                    // The flag is set before the lookup, so even a null result is never looked up
                    // again on this instance.
                    this.mbRetailerPOSInitialized = true;
                    if ( !this.UseLocalPricing )
                    {
                        m_RetailerPOS = RetailerPOSCommands.GetSingleton();
                    }
                }
                return m_RetailerPOS;
            }
        }

		/// <summary>
		/// Every error path in the class logs through this helper before rethrowing or continuing.
		/// </summary>
		LoggingHelper m_Log;

        /// <summary>
        /// Copied from the order accessor by InitFromOrder and by Refresh, and set to null by
        /// Refresh when no accessor has been given; this class never builds the comments itself.
        /// </summary>
        public string[] InvoiceComments { get; protected set; }

		/// <summary>
		/// Set only by Refresh and cleared at the start of InitLineItems; the main GetLineItem
		/// overload checks it and rebuilds all line items before answering.
		/// </summary>
		bool m_bIsDirty;                        // true when state has changed that could affect prices.


        /// <summary>
        /// Lets tests inject a read/write accessor without going through InitFromOrder; it replaces
        /// only the write interface, leaving the read, mechanism and embedded accessors as they
        /// were.
        /// </summary>
        internal IOrderPricingRWAccessor OrderPricingRWAccessorForUnitTesting
        {
            set
            {
                this.m_pOrderPricingRWAccessor = value;
            }
        }

		#endregion


        #region Translations
        // Translations
        string m_sNetAmount;
        /// <summary>
        /// Together with m_sNetAmount and m_sAmountDue these are the display names GetLineItem
        /// returns for the total rows; InitTranslations fills them with fixed English text on
        /// construction and on each Refresh.
        /// </summary>
        string m_sTotalTaxes;
		string m_sAmountDue;
	    #endregion


        #region Details about what was ordered
	//  Details about what was ordered.
		IOrderPricingAccessor m_pOrderPricingAccessor;     // Interface for obtaining details about what was ordered.
		/// <summary>
		/// Null when the object given to InitFromOrder lacks the write interface;
		/// PutPricingInfo(bool) then refuses to write, and the charge and virtual creative lookups
		/// fall back to read-only overloads that return no usage ids or usage data.
		/// </summary>
		IOrderPricingRWAccessor m_pOrderPricingRWAccessor; // Interface for reading/writing revenues.
		/// <summary>
		/// Its OrderPricingMechanism value chooses between the embedded-price path and the
		/// PRICESCOMEFrom_DBORPOS path in every init and write method.
		/// </summary>
		IOrderPricingMechanism	m_pPricingMechanism;       // Interface for asking how this object calculates prices.
		/// <summary>
		/// Source of the prices and totals already embedded in the order; used only by
		/// InitLineItemsWhenPricesComeFmOrder and the helpers it calls.
		/// </summary>
		IEmbeddedOrderPricingAccessor m_pEmbeddedOrderPricingAccessor;
		
		#endregion

		#region things that we can figure out for ourselves

		// Line items, ie the things we had to pay for.
		ArrayList           m_Products;             // PricingLineItems
		/// <summary>
		/// Product-level charges and promotions gathered on the local database path;
		/// InitOrderInfoWhenPricesComeFmDB_MergeProductCharges later places them behind their
		/// parent products in m_Products.
		/// </summary>
		ArrayList           m_ProductCharges;       // PricingLineItems
		/// <summary>
		/// Order-level charges; order-level promotions come from the same charge source but
		/// ConvertChargeType routes them to m_OrderLevelPromotions instead.
		/// </summary>
		ArrayList           m_Charges;              // PricingLineItems
		ArrayList           m_OrderLevelPromotions; // PricingLineItems
		/// <summary>
		/// Holds PricingLineItem objects in practice: the fee loops on both paths add
		/// PricingLineItem, and the tax calculations and GetLineItem cast its entries to
		/// PricingLineItem.
		/// </summary>
		ArrayList           m_Fees;                 // FeeItems
		/// <summary>
		/// An array because its size is known when it is built; null until an init path assigns it,
		/// and on the local path sized to exactly the taxes that apply.
		/// </summary>
		PricingLineItem[]   m_Taxes;                // PricingLineItems

		// Totals
		decimal             m_nNetAmount;           
		/// <summary>
		/// Running totals that the fee, band and own-priced charge steps build with +=; the local
		/// path clamps them at zero before adding tax, the embedded path copies them straight from
		/// the order, and the service path takes them from the service reply.
		/// </summary>
		decimal	            m_nAmountDue;
		decimal	            m_nTotalTaxes;
		/// <summary>
		/// Base that order-level charges with a rate are multiplied by: fees, band-priced product
		/// amounts and product-level promotions, but not band-priced charges or product-level
		/// charges. For example, a 100.00 product with a -5.00 product promotion gives a base of
		/// 95.00, so an order charge with rate 0.10 costs 9.50.
		/// </summary>
		decimal m_nNetAmountBaseForOrderLevelChargeRate;
		decimal m_nAmountDueBaseForOrderLevelChargeRate;
		/// <summary>
		/// Base for order-level promotion rates: everything in the charge-rate base plus
		/// band-priced charges, product-level charges and the order-level charges themselves.
		/// Continuing the example with a 10.00 product charge and the 9.50 order charge, the
		/// promotion base is 100.00 + 10.00 - 5.00 + 9.50 = 114.50.
		/// </summary>
		decimal m_nNetAmountBaseForOrderLevelPromotionRate;
		decimal m_nAmountDueBaseForOrderLevelPromotionRate;

		// Details about possible taxes
		TaxItem[] m_PossibleTaxes = null;         // Don't know if these apply, but our 'input' about taxes.

		// other stuff
		eSortType           m_sortType = eSortType.SORT_NORMAL;

        // Data retrieved from Priceable Item Database.
		IPricingData m_PricingData = null;  // Our interface to the priceable item database.

		#endregion

		#region Key lists of data

		// list of BandPricing. See BandPricing for description of class.
		Hashtable m_Bands = new System.Collections.Hashtable();

		// Use only in 'advanced' mode to figure out how to assign revenue.
		//Map of Products to Usage info
		Dictionary<long, UsageInfo> m_ProdUniqueIdToUsageInfoMap = new Dictionary<long, UsageInfo>( );
		#endregion

        #endregion

		#region Constructors, Destructors, etc.

		/// <summary>
		/// Sets up only the logger and the total-row names; no order state exists until
		/// InitFromOrder or PutPricingInfo(object, bool) supplies an accessor, and the list-reading
		/// methods need the lists those calls build.
		/// </summary>
		public PricingCalculator()
		{

            this.m_Log = new LoggingHelper("Pricing");
            this.m_Log.Category = EventCategory.PaymentProcessing; 


			InitTranslations();
		}

        #endregion

		#region Obtaining Prices

        /// <summary>
        /// Records price of things returned. Valid call whenever an IOrderPricingRWAccessor was provided.
        /// </summary>
        /// <param name="pOrderPricingReadWriter">Object implementing IOrderPricingRWAccessor</param>
        /// <param name="bWritePriceableItemIds">Whether the priceable item ids are written along with the revenue</param>
        public void PutPricingInfo([MarshalAs(UnmanagedType.IUnknown)] object pOrderPricingReadWriter, bool bWritePriceableItemIds)
        {
            // Each cast below throws InvalidCastException when the object lacks that interface,
            // and the catch logs and rethrows it wrapped, so this overload needs all four
            // interfaces, unlike InitFromOrder where write access is optional.
            try
            {
                if (pOrderPricingReadWriter == null)
				{
					throw new ArgumentNullException("pOrderPricingReadWriter");
				}

                m_pOrderPricingAccessor = (IOrderPricingAccessor)pOrderPricingReadWriter;
                m_pOrderPricingRWAccessor = (IOrderPricingRWAccessor)pOrderPricingReadWriter;
                m_pPricingMechanism = (IOrderPricingMechanism)pOrderPricingReadWriter;
                m_pEmbeddedOrderPricingAccessor = (IEmbeddedOrderPricingAccessor)pOrderPricingReadWriter;
                // Refresh other info about the order.
                if (m_pPricingMechanism.OrderPricingMechanism == tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS)
                {
                    // With remote pricing nothing is rebuilt or written and the method returns
                    // here; PutPricingInfoWhenPricesComeFmDBOrPOS would return early in that mode
                    // anyway.
                    if (UseLocalPricing == false)
                        return;

                    // Rebuilds products, bands, product charges, order charges and order-level
                    // promotions from the order, replacing whatever an earlier InitFromOrder
                    // produced.
                    InitOrderInfoWhenPricesComeFmDBOrPOS();
                }
            }
            catch (Exception ex)
            {
                string sErr = "Pricing Calculator class failed to init due to an error being caught.while trying to get info about what was ordered." + ex.ToString();
                this.m_Log.LogErr(sErr);
                throw new Exception(sErr, ex);
            }

            // Saved so the finally block can restore the caller's setting after it is switched off
            // below.
            bool bOldCalcDetailedLineItems = this.CalcDetailedLineItems;

            try
            {
                if (m_pPricingMechanism.OrderPricingMechanism == tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS)
                {
                    // Zero out var used for calculations below.
                    m_nNetAmount = 0;
                    // The totals and rate bases are zeroed because FillInRemainingBandData and the
                    // own-priced charge step add into them with +=; without this a second call
                    // would count every amount twice.
                    m_nAmountDue = 0;
                    m_nNetAmountBaseForOrderLevelChargeRate = 0;
                    m_nAmountDueBaseForOrderLevelChargeRate = 0;
                    m_nNetAmountBaseForOrderLevelPromotionRate = 0;
                    m_nAmountDueBaseForOrderLevelPromotionRate = 0;

                    // Force things to be calculated on a no-details basis.
                    this.CalcDetailedLineItems = false;

                    // Only band prices and own-priced charges are recomputed here; fees and taxes
                    // are not rebuilt on this path, and with detailed items off no usage map is
                    // filled, because the write below splits amounts over usage infos itself and
                    // reads only products, charges and order-level promotions.
                    FillInRemainingBandData();

                    InitLineItemsWhenPricingComesFmDBOrPOS_ChargesWithOwnPricing();
                }
                else
                {

                    // For the embedded mechanism the lists are rebuilt from the prices stored in
                    // the order, so the write below sees the order's current values.
                    InitLineItemsWhenPricesComeFmOrder();
                }

                // Hands the write to the overload that checks the accessors and dispatches by
                // pricing mechanism.
                PutPricingInfo(bWritePriceableItemIds);

            }
            catch (Exception ex)
            {
                // Any failure during the rebuild or write is logged and rethrown wrapped; the
                // finally block still restores CalcDetailedLineItems either way.
                string sErr = "Pricing Calculator class failed to store prices due to an error being caught.";
                this.m_Log.LogErr(sErr);
                throw new Exception(sErr, ex);
            }
            finally
            {
                // Reset details settings.
                this.CalcDetailedLineItems = bOldCalcDetailedLineItems;
            }
        }



        /// <summary>
        /// Only valid call when pWriter obtained from Order.
        /// </summary>
        /// <param name="bWritePriceableItemIds"></param>
        public void PutPricingInfo(bool bWritePriceableItemIds)
        {
            // Needs an earlier InitFromOrder with a write-capable object, or
            // PutPricingInfo(object, bool); the guard failures below are thrown inside this try,
            // so callers receive them wrapped in the generic exception from the catch at the end.
            try
            {
                // Some things such as point of sale default to not being able to get this info so that it doesn't have 
                // to come from the device.
                if (this.m_pOrderPricingRWAccessor == null)
                {
                    string sErr = "Unable to write out revenue because we were never able to get the revenue information " +
                        "needed because we were never given an object (via a previous call to InitFromOrder or PutPricingInfo) "+
                        "which implemented the IOrderPricingRWAccessor3 interface.";

                    this.m_Log.LogErr(sErr);
                    throw new Exception(sErr);

                }

                // Some things such as point of sale default to not being able to get this info so that it doesn't have 
                // to come from the device.
                if (this.m_pPricingMechanism == null)
                {
                    string sErr = "Unable to write out revenue because we were never able to figure out "+
                        "the type of pricing mechanism that is in use because we were never given an "+ 
                        " object (via a previous call to InitFromOrder or PutPricingInfo) "+
                        "which implemented the IOrderPricingMechanism interface.";


                    this.m_Log.LogErr(sErr);


                    // Thrown as InvalidOperationException, but the catch below rewraps it like any
                    // other error.
                    throw new System.InvalidOperationException(sErr);
                }

                if (m_pPricingMechanism.OrderPricingMechanism == tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS)
                {
                    // The flag is passed through so priceable item ids are written only when the
                    // caller asks for them.
                    PutPricingInfoWhenPricesComeFmDBOrPOS(bWritePriceableItemIds);
                }
                else
                {
                    // The embedded path ignores bWritePriceableItemIds and always passes null for
                    // the id.
                    PutPricingInfoWhenPricesComeFromOrder();
                }
            }
            catch (Exception ex)
            {
                string sErr = "Pricing Calculator class failed to store revenues due to an error being caught.";
                this.m_Log.LogErr(sErr);
                throw new Exception(sErr, ex);
            }
        }//PutPricingInfo( bool bWritePriceableItemIds )

        //Takes a given order and updates the usage infos is associated
        // with each apurtenance. (simply inverting relationship between apurtenance and data storage)

        /// <summary>
        /// Copies revenue information from UsageInfos to Apurtenances. Only call when pWriter obtained from Order.
        /// Included mainly for historical reasons.
        /// </summary>
        internal void PutPricingInfoWhenPricesComeFromOrder()
        {

            // Products are written first, then charges, then order-level promotions. Each group is
            // walked on its own, with the parent-product pointer starting as null, so only charges
            // that sit inside m_Products can add to a product's revenue.
            PutPricingInfoWhenPricesComeFromOrderForAGroupOfLineItems(this.m_Products);
            PutPricingInfoWhenPricesComeFromOrderForAGroupOfLineItems(this.m_Charges);
            PutPricingInfoWhenPricesComeFromOrderForAGroupOfLineItems(this.m_OrderLevelPromotions);

        }

        /// <summary>
        /// Relies on each product-proper line being followed by its own charges and promotions, as
        /// AddOrMergeProductRelatedLineItem arranges, because a charge's revenue is added to a
        /// usage info of the nearest product-proper line above it.
        /// </summary>
        internal void PutPricingInfoWhenPricesComeFromOrderForAGroupOfLineItems(ArrayList lineItems)
        {
            try
            {

                PricingLineItem pliProductProper = null;

                for (int iProduct = 0; iProduct < lineItems.Count; iProduct++)
                {
                    PricingLineItem pliCurrentProductOrCharge = (PricingLineItem)lineItems[iProduct];

                    if (pliCurrentProductOrCharge.type == eLineType.LINE_ITEM_PRODUCT &&
                        pliCurrentProductOrCharge.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER
                        )
                    {
                        pliProductProper = pliCurrentProductOrCharge;

                    }

                    for (int iUsageInfo = 0; iUsageInfo < pliCurrentProductOrCharge.arrUsageInfo.Count; iUsageInfo++)
                    {

                        // A failure on one usage info is caught and ignored, so the remaining
                        // usage infos of this and later lines are still written.
                        try
                        {

                            // contributionToLineItemAmt is an amount in currency; multiplying by
                            // 100 and casting to int yields whole hundredths, and the cast
                            // truncates toward zero, so 12.345 becomes 1234.
                            decimal decRevenueInDollars = pliCurrentProductOrCharge.arrUsageInfo[iUsageInfo].contributionToLineItemAmt; ;

                            decRevenueInDollars = decRevenueInDollars * 100;

                            if (pliCurrentProductOrCharge.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER)
                            {
                                // Product revenue is both written and kept on the usage info, so
                                // charges further down this group can add to it.
                                m_pOrderPricingRWAccessor.SetProductPricingData(pliCurrentProductOrCharge.arrUsageInfo[iUsageInfo].uniqueIdNum, (int)decRevenueInDollars, null);

                                pliCurrentProductOrCharge.arrUsageInfo[iUsageInfo].revenue = (int)decRevenueInDollars;
                            }
                            else
                            {
                                // For a charge or promotion, the usage info's parentId names the
                                // product usage it belongs to; its revenue is added to that
                                // product usage's stored revenue and the product is written again
                                // with the new total, so a product usage at 500 with a charge of
                                // 150 ends at 650.
                                m_pOrderPricingRWAccessor.SetChargePricingData(pliCurrentProductOrCharge.arrUsageInfo[iUsageInfo].uniqueIdNum, (int)decRevenueInDollars, null);


                                if (pliProductProper != null)
                                {
                                    for (int x = 0; x < pliProductProper.arrUsageInfo.Count; x++)
                                    {
                                        if (pliProductProper.arrUsageInfo[x].uniqueIdNum == pliCurrentProductOrCharge.arrUsageInfo[iUsageInfo].parentId)
                                        {
                                            pliProductProper.arrUsageInfo[x].revenue += (int)decRevenueInDollars;
                                            m_pOrderPricingRWAccessor.SetProductPricingData(pliProductProper.arrUsageInfo[x].uniqueIdNum, pliProductProper.arrUsageInfo[x].revenue, null);
                                            break;
                                        }
                                    }
                                }
                            }

                        }
                        catch (Exception)
                        {
                        }
                    }

                }//for ( iProduct = 0; iProduct < lineItems.Count; iProduct++ )
            }
            catch (Exception ex)
            {
                string sErr = "Pricing Calculator class failed to store revenues due to an error being caught.";
                this.m_Log.LogErr(sErr);
                throw new Exception(sErr, ex);
            }

        }//PutPricingInfoWhenPricesComeFromOrderForAGroupOfLineItems ( )

        /// <summary>
        /// Only does anything with local pricing; it returns without writing when UseLocalPricing
        /// is false.
        /// </summary>
        private void PutPricingInfoWhenPricesComeFmDBOrPOS(bool bWritePriceableItemIds)
        {
            try
            {
                if (UseLocalPricing == false)
                    return;

                // Groups are written in the same product, charge and promotion order as on the
                // embedded path, so product-level charges can add to products already written.
                PutPricingInfoWhenPricesComeFmDBOrPOS_SetPricingData(m_Products, bWritePriceableItemIds);
                PutPricingInfoWhenPricesComeFmDBOrPOS_SetPricingData(m_Charges, bWritePriceableItemIds);
                PutPricingInfoWhenPricesComeFmDBOrPOS_SetPricingData(m_OrderLevelPromotions, bWritePriceableItemIds);
            }
            catch (Exception ex)
            {
                string sErr = "Pricing Calculator class failed to store revenues due to an error being caught.";
                this.m_Log.LogErr(sErr);
                throw new Exception(sErr, ex);
            }
        }//PutPricingInfoWhenPricesComeFmDBOrPOS( )



        /// <summary>
        /// Splits each line's amount over its usage infos and writes each share as whole
        /// hundredths. The amount over the quantity is truncated toward zero (Floor for
        /// non-negative amounts, Ceiling for negative ones) between RemoveDecimalPoint and
        /// RestoreDecimalPoint with DecimalPlaces; each usage info gets that unit price times its
        /// qty plus an equal truncated share of the leftover, and the first also takes what still
        /// remains, so the shares add back up to the amount.
        /// </summary>
        private void PutPricingInfoWhenPricesComeFmDBOrPOS_SetPricingData(ArrayList pricingLineItems, bool bWritePriceableItemIds)
        {
            if (pricingLineItems == null)
            {
                return;
            }

            PricingLineItem pliMostRecentProductProper = null;

            for (int iItem = 0; iItem < pricingLineItems.Count; iItem++)
            {
                PricingLineItem pliCurrentLineItem = (PricingLineItem)pricingLineItems[iItem];



                if (pliCurrentLineItem.type == eLineType.LINE_ITEM_PRODUCT && 
                    pliCurrentLineItem.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER)
                {
                    pliMostRecentProductProper = pliCurrentLineItem;
                }



                // A line with no usage infos has nothing to credit, and the division by the usage
                // count below would throw; it is logged and skipped.
                if (pliCurrentLineItem.arrUsageInfo.Count == 0)
                {
                    this.m_Log.LogErr("UsageInfo collection is empty so we won't be setting the revenue (priceableitemid = " + pliCurrentLineItem.priceableItemId + ", item id = " + pliCurrentLineItem.id + ")");

                    continue;
                }
                 // 1. sort the usage info array: we'll need this so that applying any effects of rounding will be predictable we need the usage
                // info array to be sorted in order of avgPrice 
                pliCurrentLineItem.arrUsageInfo.Sort();

                // Step 1c.) compute the value of the item
                // item values default to the unit price, or are computed when the item is band priced

                //force truncation
                decimal decPriceOfLineItem = pliCurrentLineItem.amount / pliCurrentLineItem.quantity;
                // The sort just above fixes the usage info order and so decides which usage info
                // absorbs the final remainder. The division before this line needs a non-zero
                // quantity.
                decPriceOfLineItem = PricingData.RemoveDecimalPoint(decPriceOfLineItem, this.DecimalPlaces);

                if (pliCurrentLineItem.amount >= Decimal.Zero)
                {
                    decPriceOfLineItem = decimal.Floor(decPriceOfLineItem);
                }
                else
                {
                    decPriceOfLineItem = decimal.Ceiling(decPriceOfLineItem);
                }
                decPriceOfLineItem = PricingData.RestoreDecimalPoint(decPriceOfLineItem, this.DecimalPlaces);

                // Leftover after the truncated unit price: if 10.00 over quantity 3 comes out at
                // 3.33, this is 10.00 - 3.33 * 3 = 0.01.
                decimal decRemainderAmount = pliCurrentLineItem.amount - decPriceOfLineItem * pliCurrentLineItem.quantity;

                // The leftover is shared evenly over the usage infos and each share is truncated
                // the same way; with two usage infos, a share of 0.005 that truncates to 0.00
                // leaves all 0.01 as the final remainder.
                decimal decRemainderAmountWhenDividedOverAllUsageInfos = decRemainderAmount / pliCurrentLineItem.arrUsageInfo.Count;
                decRemainderAmountWhenDividedOverAllUsageInfos = PricingData.RemoveDecimalPoint(decRemainderAmountWhenDividedOverAllUsageInfos, this.DecimalPlaces);
                if (pliCurrentLineItem.amount >= Decimal.Zero)
                {
                    decRemainderAmountWhenDividedOverAllUsageInfos = decimal.Floor(decRemainderAmountWhenDividedOverAllUsageInfos);
                }
                else
                {
                    decRemainderAmountWhenDividedOverAllUsageInfos = decimal.Ceiling(decRemainderAmountWhenDividedOverAllUsageInfos); ;
                }
                decRemainderAmountWhenDividedOverAllUsageInfos = PricingData.RestoreDecimalPoint(decRemainderAmountWhenDividedOverAllUsageInfos, this.DecimalPlaces);

                //we've now got to figure out how to get a remainder that needs to be handled to get the low order digits to sum up correctly                
                decRemainderAmount -= decRemainderAmountWhenDividedOverAllUsageInfos * pliCurrentLineItem.arrUsageInfo.Count;

                // True when the even shares already account for the whole leftover, so no usage
                // info gets an extra amount.
                bool bRenaminderFullyAccountedFor = decRemainderAmount == Decimal.Zero;


                // 2. 
                // write back the data
                //store in the database:
                //1) calculate the total amount individually
                for (int iUsageInfo = 0; iUsageInfo < pliCurrentLineItem.arrUsageInfo.Count; iUsageInfo++)
                {

                    // 2a: write back the data
                    decimal decRev = decRemainderAmountWhenDividedOverAllUsageInfos;
                    // Each usage info's revenue is its qty at the unit price plus the even share;
                    // usage qtys of 2 and 1 at 3.33 with a 0.00 share give 6.66 and 3.33, and the
                    // first also gets the 0.01, totalling 10.00.
                    decRev += decPriceOfLineItem * pliCurrentLineItem.arrUsageInfo[iUsageInfo].qty;

                    if (!bRenaminderFullyAccountedFor)
                    {
                        // Only the first usage info in sorted order receives the final remainder;
                        // the flag is set at once so no later one does.
                        decRev += decRemainderAmount;
                        bRenaminderFullyAccountedFor = true;
                    }


                    try
                    {
                        // Revenue is written as whole hundredths; the int cast drops anything
                        // finer, truncating toward zero.
                        decRev = decRev * 100;

                        // The priceable item id is written only when requested; otherwise null is
                        // passed.
                        string sPriceableItemIdToSet = (bWritePriceableItemIds) ? pliCurrentLineItem.priceableItemId : null;
                        int nUniqueId = pliCurrentLineItem.arrUsageInfo[iUsageInfo].uniqueIdNum;

                        // The write call depends on type and subtype: order charges and
                        // order-level promotions use SetChargePricingData, creatives use
                        // AddCreativePricingData, product-proper lines use SetProductPricingData,
                        // and product-level charges or promotions use SetChargePricingData plus an
                        // update of their parent.
                        if (pliCurrentLineItem.type == eLineType.LINE_ITEM_CHARGE || pliCurrentLineItem.type == eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION)
                        {
                            m_pOrderPricingRWAccessor.SetChargePricingData(nUniqueId, (int)decRev, sPriceableItemIdToSet);
                        }
                        else if (pliCurrentLineItem.type == eLineType.LINE_ITEM_PRODUCT && pliCurrentLineItem.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CREATIVE)
                        {
                            m_pOrderPricingRWAccessor.AddCreativePricingData(nUniqueId, (int)decRev, sPriceableItemIdToSet);
                        }
                        else if (pliCurrentLineItem.type == eLineType.LINE_ITEM_PRODUCT && pliCurrentLineItem.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER)
                        {
                            m_pOrderPricingRWAccessor.SetProductPricingData(nUniqueId, (int)decRev, sPriceableItemIdToSet);

                            // The product's revenue is kept on its usage info so that
                            // product-level charges and promotions following it can add to it.
                            pliCurrentLineItem.arrUsageInfo[iUsageInfo].revenue = (int)decRev;
                        }
                        else if (pliCurrentLineItem.type == eLineType.LINE_ITEM_PRODUCT)
                        {
                            if (pliCurrentLineItem.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CHARGE ||
                                pliCurrentLineItem.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION
                            )
                            {
                                // Product-level charges and promotions are written as charges, and
                                // their revenue is also added to the matching parent usage of the
                                // most recent product-proper line, which is then written again
                                // with the new total.
                                m_pOrderPricingRWAccessor.SetChargePricingData(nUniqueId, (int)decRev, sPriceableItemIdToSet);

                                if (pliMostRecentProductProper != null)
                                {
                                    for (int x = 0; x < pliMostRecentProductProper.arrUsageInfo.Count; x++)
                                    {
                                        if (pliMostRecentProductProper.arrUsageInfo[x].uniqueIdNum == pliCurrentLineItem.arrUsageInfo[iUsageInfo].parentId)
                                        {
                                            pliMostRecentProductProper.arrUsageInfo[x].revenue += (int)decRev;
                                            m_pOrderPricingRWAccessor.SetProductPricingData(pliMostRecentProductProper.arrUsageInfo[x].uniqueIdNum, pliMostRecentProductProper.arrUsageInfo[x].revenue, null);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    catch
                    {
                    }
                }
            }//for ( iItem = 0; iItem < pricingLineItems.Count; iItem++ )
        }


		#endregion

		#region Getting Prices

		/// <summary>
		/// 
		/// </summary>
		/// <param name="type">LINE_ITEM_PRODUCT, LINE_ITEM_CHARGE, LINE_ITEM_FEE, LINE_ITEM_TAX, LINE_ITEM_NET_AMT, LINE_ITEM_TOTAL_TAX_AMT, LINE_ITEM_AMT_DUE</param>
		/// <returns>Number of line items.</returns>
		public int GetNumLineItems(eLineType type)
		{
			// Reads the lists built by the init methods; they must have been built, since the
			// counts read m_Products, the other lists and m_Taxes directly.
			int nTotal;
		
			switch ( type )
			{
				case eLineType.LINE_ITEM_ALL:
					// LINE_ITEM_ALL counts every list plus the three total rows, but only when at
					// least one real line exists: 2 products, 1 charge and 1 tax give 4 + 3 = 7,
					// while an order with no lines gives 0 rather than 3.
					nTotal = (m_Products.Count + m_Charges.Count + m_OrderLevelPromotions.Count + m_Fees.Count + m_Taxes.Length);
					if (nTotal > 0)
						return nTotal + NUM_TOTALS_LINE_ITEMS;
					else
						return 0;
				case eLineType.LINE_ITEM_PRODUCT:
					return m_Products.Count;
				case eLineType.LINE_ITEM_FEE:
					return m_Fees.Count;
				case eLineType.LINE_ITEM_CHARGE:
					return m_Charges.Count;
				case eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION:
					return m_OrderLevelPromotions.Count;
				case eLineType.LINE_ITEM_TAX:
					return m_Taxes.Length;
				case eLineType.LINE_ITEM_NET_AMT:
				case eLineType.LINE_ITEM_TOTAL_TAX_AMT:
				case eLineType.LINE_ITEM_AMT_DUE:
					// Each total row counts as exactly one line.
					return 1;
				default:
					// Any other line type throws ArgumentOutOfRangeException.
					throw new ArgumentOutOfRangeException("type", type, "");
			}
		}//GetNumLineItems( )


		// I think this is obsolete.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out string ssolePrice, out string sbandPrice, out string samount)
		{
			// The decimals are formatted with decimal.ToString(), which follows the current
			// culture.
			decimal solePrice, bandPrice, amount;
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount);
			ssolePrice =  solePrice.ToString();
			sbandPrice =  bandPrice.ToString();
			samount =  amount.ToString();
		}

		// I think this is obsolete.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount)
		{
			eLineItemSubType subtype;
			// The subtype from the full overload is discarded.
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
		}

		// sItemId, sName, and sUPC can be 0 
		/// <summary>
		/// 
		/// </summary>
		/// <param name="type">LINE_ITEM_PRODUCT, LINE_ITEM_CHARGE, LINE_ITEM_FEE, LINE_ITEM_TAX, LINE_ITEM_TOTAL_TAX, LINE_ITEM_AMT_DUE</param>
		/// <param name="nIndex"></param>
		/// <param name="sItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		/// <param name="quantity"></param>
		/// <param name="solePrice"></param>
		/// <param name="bandPrice"></param>
		/// <param name="amount"></param>
		/// <param name="subtype"></param>
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out eLineItemSubType subtype)
		{
			// Every out value gets a default first, so the total-row cases can leave the fields
			// they do not set at null or zero.
			sItemId = null;
			sName = null;
			sUPC = null;
			quantity = 0;
			solePrice = 0;
			bandPrice = 0;
			amount = 0;
    		subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

			// After a Refresh the lists are rebuilt here before anything is read, so reads see
			// fresh prices; only Refresh sets this flag.
			if ( m_bIsDirty )
				InitLineItems();

			switch ( type )
			{
				case eLineType.LINE_ITEM_PRODUCT:
					// The check rejects an index at or past the end and names the line type as the
					// bad argument; a negative index passes it and makes the ArrayList indexer
					// throw instead.
					if ( m_Products.Count == 0 || nIndex >= m_Products.Count )
					{
						throw new ArgumentOutOfRangeException("type", type, "");
					}
					GetLineItem(m_Products, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
					break;
				case eLineType.LINE_ITEM_CHARGE:
					if ( m_Charges.Count == 0 || nIndex >= m_Charges.Count )
					{
						throw new ArgumentOutOfRangeException("type", type, "");
					}
					GetLineItem(m_Charges, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
					break;
				case eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION:
					if ( m_OrderLevelPromotions.Count == 0 || nIndex >= m_OrderLevelPromotions.Count )
					{
						throw new ArgumentOutOfRangeException("type", type, "");
					}
					GetLineItem(m_OrderLevelPromotions, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
					break;
				case eLineType.LINE_ITEM_FEE:
					if ( m_Fees.Count == 0 || nIndex >= m_Fees.Count )
					{
						throw new ArgumentOutOfRangeException("type", type, "");
					}
					GetLineItem(m_Fees, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
					break;
				case eLineType.LINE_ITEM_TAX:
					if ( m_Taxes.Length == 0 || nIndex >= m_Taxes.Length )
					{
						throw new ArgumentOutOfRangeException("type", type, "");
					}
					GetLineItem(m_Taxes, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
					break;
				case eLineType.LINE_ITEM_NET_AMT:
					// Total rows use fixed ids and report only a name and an amount; quantity,
					// prices, UPC and subtype keep their defaults.
					sItemId = "NET_AMOUNT";
					sName = m_sNetAmount;
					amount = m_nNetAmount;
					break;
				case eLineType.LINE_ITEM_TOTAL_TAX_AMT:
					sItemId = "TOTAL_TAX_AMOUNT";
					sName = m_sTotalTaxes;
					amount = m_nTotalTaxes;
					break;
				case eLineType.LINE_ITEM_AMT_DUE:
					sItemId = "AMOUNT_DUE";
					sName = m_sAmountDue;
					amount = m_nAmountDue;
					break;			
				default:
					throw new ArgumentOutOfRangeException("type", type, "");
			}
		}


        // I think this is obsolete.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out string ssolePrice, out string sbandPrice, out string samount, out object bundleObj)
		{
			decimal solePrice, bandPrice, amount;
			// Same string formatting as the other string overload, with the bundle object passed
			// straight through.
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out bundleObj);
			ssolePrice = solePrice.ToString();
			sbandPrice = bandPrice.ToString();
			samount = amount.ToString();
		}

		// I think this is obsolete.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out object bundleObj)
		{
			// The line item is read first, which runs any pending rebuild, before
			// GetLineItemBundleObj indexes m_Products directly.
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount);
			GetLineItemBundleObj(type, nIndex, out bundleObj);
		}

		/// <summary>
		/// Only product lines with at least one bundle group id get a BundlePricingInfo; every
		/// other line reports null. The index is not range-checked here and depends on the
		/// GetLineItem call that precedes it.
		/// </summary>
		private void GetLineItemBundleObj( eLineType type, int nIndex, out object bundleObj )
		{
			if ( type != eLineType.LINE_ITEM_PRODUCT || ((PricingLineItem)m_Products[nIndex]).arrBundleGroupIds.Count == 0 )
			{
				bundleObj = null;
				return ;
			}
			
			bundleObj = new BundlePricingInfo( ((PricingLineItem)m_Products[nIndex]) );
		}

		// I think this is obsolete.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination)
		{
			eLineItemSubType subtype;
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out serviceLevel, out sDestination, out subtype);
		}

		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination, out eLineItemSubType subtype)
		{
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out subtype);
			GetLineItemServiceLevel(type, nIndex, out serviceLevel);
			GetLineItemDestination(type, nIndex, out sDestination);
		}

		/// <summary>
		/// Service level is kept only for products; every other line type reports -1, the same
		/// value the embedded path stores on charges and taxes.
		/// </summary>
		private void GetLineItemServiceLevel(eLineType type, int nIndex,  out int serviceLevel)
		{
			if ( type != eLineType.LINE_ITEM_PRODUCT )
			{
				serviceLevel = -1;
				return ;
			}
			serviceLevel = ((PricingLineItem)m_Products[nIndex]).serviceLevel;
		}

		/// <summary>
		/// Products, charges and order-level promotions carry a destination; fees, taxes and total
		/// rows report null.
		/// </summary>
		private void GetLineItemDestination(eLineType type, int nIndex, out string sDestination)
		{
			if(type == eLineType.LINE_ITEM_PRODUCT)
				sDestination = ((PricingLineItem)m_Products[nIndex]).dest;
			else if(type == eLineType.LINE_ITEM_CHARGE)
				sDestination = ((PricingLineItem)m_Charges[nIndex]).dest;
            else if (type == eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION)
                sDestination = ((PricingLineItem)m_OrderLevelPromotions[nIndex]).dest;
            else
				sDestination = null;
		}

        // This overload is the one that is used.
		public void GetLineItem(eLineType type, int nIndex, out string sItemId, out string sName, out string sUPC, 
			out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out object bundleObj, 
			out int serviceLevel, out string sDestination, out eLineItemSubType subtype, out List<UsageInfo> usageInfos,
            out string priceableitemid)
		{
			// Adds the bundle object, the line's usage infos and its priceable item id to the
			// detailed overload. The usage list returned is the line item's own List, so a caller
			// changing it changes the calculator's data.
			GetLineItem(type, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, 
				out bandPrice, out amount, out serviceLevel, out sDestination, out subtype);
			GetLineItemBundleObj( type, nIndex, out bundleObj);
			usageInfos = null;
			priceableitemid = null;
			switch (type)
			{
				case eLineType.LINE_ITEM_PRODUCT:
					usageInfos = ((PricingLineItem)m_Products[nIndex]).arrUsageInfo;
					priceableitemid = ((PricingLineItem)m_Products[nIndex]).priceableItemId;
					break;
				case eLineType.LINE_ITEM_CHARGE:
					usageInfos = ((PricingLineItem)m_Charges[nIndex]).arrUsageInfo;
					priceableitemid = ((PricingLineItem)m_Charges[nIndex]).priceableItemId;
					break;
				case eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION:
					usageInfos = ((PricingLineItem)m_OrderLevelPromotions[nIndex]).arrUsageInfo;
					priceableitemid = ((PricingLineItem)m_OrderLevelPromotions[nIndex]).priceableItemId;
					break;
				// Fees and taxes have a priceable item id but no usage infos, so usageInfos stays
				// null for them, as it does for the total rows.
				case eLineType.LINE_ITEM_FEE:
					priceableitemid = ((PricingLineItem)m_Fees[nIndex]).priceableItemId;
					break;
				case eLineType.LINE_ITEM_TAX:
					priceableitemid = m_Taxes[nIndex].priceableItemId;
					break;
				case eLineType.LINE_ITEM_NET_AMT:
				case eLineType.LINE_ITEM_TOTAL_TAX_AMT:
				case eLineType.LINE_ITEM_AMT_DUE:
					break;
				default:
					throw new ArgumentOutOfRangeException("type", type, "");
			}
		}

        /// <summary>
        /// Same lookup as the usage info part of the overload above for the three list types that
        /// hold usage infos; any other type yields null. No rebuild or bounds check happens here.
        /// </summary>
        private void GetLineItemUsageInfos(eLineType type, int nIndex, out List<UsageInfo> usageInfos)
        {
            ArrayList items = null;
            if (type == eLineType.LINE_ITEM_PRODUCT)
                items = m_Products;
            else if (type == eLineType.LINE_ITEM_CHARGE)
                items = m_Charges;
            else if (type == eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION)
                items = m_OrderLevelPromotions;

            if (items != null)
            {
                usageInfos = ((PricingLineItem)items[nIndex]).arrUsageInfo;
            }
            else
            {
                usageInfos = null;
            }
        }

        /// <summary>
        /// Tells the pricingcalculator interface to flush any cache state, sets it to the 
        /// initial state. Equivalent to setting its customizable properties all back to their default.
        /// </summary>
        public void Refresh()
        {
            // Full refresh of the pricing data object.
            Refresh(false);
        }
        
        public void RefreshSmartly()
        {
            // Uses PricingDataObj.RefreshSmartly instead of Refresh; otherwise the same steps run.
            Refresh(true);
        }

        /// <summary>
        /// Reloads the pricing data, resets the total-row names and copies the invoice comments
        /// again, then marks the lists dirty so the next GetLineItem rebuilds them.
        /// </summary>
        private void Refresh(bool refreshSmartly)
        {
            try
            {
                //Refreshes data so that the latest info gets loaded for things from cache.

                if (refreshSmartly)
                {
                    PricingDataObj.RefreshSmartly();
                }
                else
                {
                    PricingDataObj.Refresh();
                }

                InitTranslations();

                if (m_pOrderPricingAccessor != null)
                {
                    InvoiceComments = m_pOrderPricingAccessor.InvoiceComments;
                }
                else
                {
                    InvoiceComments = null;
                }
                // Because the flag is set last, an error earlier leaves the old lists in place
                // without a pending rebuild.
                m_bIsDirty = true;

            }
            catch (Exception ex)
            {
                // prevent the failure of page view when failure in reading translations.

                string errorMsg = "Pricing Calculator class failed to init translations due to an error being caught." +
                    "but we'll just continue on without them!  Error caught was:" + ex.Message;
                // The error is logged and not rethrown, so Refresh never fails for its caller.
                this.m_Log.LogErr(errorMsg);
            }
        }

        /// <summary>
        /// Tax outputs are always zero and an empty list; only the unit price and line contribution
        /// come from the usage info map, which is filled only when detailed line items were on
        /// during the last build.
        /// </summary>
        public void GetProductPricing(int nUniqueProdId, out decimal unitPrice, 
            out decimal lineItemPrice, out decimal unitTaxTotal, out List<SpecificTaxInfo> arrSpecificTaxInfo)
        {
            unitTaxTotal = 0;
            arrSpecificTaxInfo = new List<SpecificTaxInfo>();

            if (!m_ProdUniqueIdToUsageInfoMap.ContainsKey((long)nUniqueProdId))
            {
                // An id missing from the map yields zero prices rather than an error.
                unitPrice = 0;
                lineItemPrice = 0;
                return;
            }

			UsageInfo product = m_ProdUniqueIdToUsageInfoMap[(long) nUniqueProdId];
			if (product == null)
			{
				// A key that is present but maps to null is treated as a bad argument.
				throw new ArgumentException("m_ProdUniqueIdToUsageInfoMap does not have nUniqueProdId "+nUniqueProdId.ToString(),"nUniqueProdId");
			}
			unitPrice = product.unitPrice;
			lineItemPrice = product.contributionToLineItemAmt;
        }


		/// <summary>
		/// Total Copies contains the total number of copies of the prints in the order.
		/// Use this when concerned with copies rather than line items since two rolls of film 
		/// will count as two line items for GetLineItemForProd, but as either one or two copies, 
		/// depending on the quantity ordered for each line item.
		/// Prints are the only type of products included.. Caller is responsible for making sure that
		/// there's a sensible assumption for how many prints get bought.
		/// Only applies to prints and prints packages.
		/// </summary>
		public int TotalNumberOfProductCopiesSold
		{
			get
			{
				// Sums quantity over product-proper lines only, so creatives and product-level
				// charges or promotions inside m_Products are not counted; lines of 2 and 3 prints
				// with a charge line of quantity 5 give 5.
				int nTotal = 0;
				for ( int x = 0; x < m_Products.Count; x++ )
				{
					if ( ((PricingLineItem)m_Products[x]).subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER )
					{
						// get # of copies included in line item.
						nTotal += ((PricingLineItem)m_Products[x]).quantity;
					}
				}

				return nTotal;
			}
		}

		/// <summary>
		/// Gets the number of products that are distinct per UPC.
		/// </summary>
		/// <returns></returns>
		public int GetNumLineItemsForProducts()
		{
			return GetNumLineItems(eLineType.LINE_ITEM_PRODUCT);
		}
        
		/// <summary>
		/// Cost per item.  This cost is per queue/UPC/destination.  It includes any group discounts that might exist.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		/// <param name="quantity"></param>
		/// <param name="solePrice"></param>
		/// <param name="bandPrice"></param>
		/// <param name="amount"></param>
		/// <param name="serviceLevel"></param>
		/// <param name="sDestination"></param>
		public void GetLineItemForProducts(int nIndex, out string sItemId, out string sName, out string sUPC, out int quantity, 
									out decimal solePrice, out decimal bandPrice, out decimal amount, out int serviceLevel, out string sDestination)
		{
			// Forwards to the overload that adds service level and destination.
			GetLineItem(eLineType.LINE_ITEM_PRODUCT, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount, out serviceLevel, out sDestination);
		}

		/// <summary>
		/// 
		/// </summary>
		/// <returns></returns>
		public int GetNumLineItemsForCharges()
		{
			return GetNumLineItems(eLineType.LINE_ITEM_CHARGE);
		}
        
		/// <summary>
		/// Cost per item.  This cost is per queue/UPC/destination.  It includes any group discounts that might exist.
		/// </summary>
		/// <param name="nIndex"></param>
		/// <param name="sItemId"></param>
		/// <param name="sName"></param>
		/// <param name="sUPC"></param>
		/// <param name="quantity"></param>
		/// <param name="solePrice"></param>
		/// <param name="bandPrice"></param>
		/// <param name="amount"></param>
		public void GetLineItemForCharges(int nIndex, out string sItemId, out string sName, out string sUPC, out int  quantity, 
			out decimal solePrice, out decimal bandPrice, out decimal amount)
		{
			// Forwards to the overload without service level or destination.
			GetLineItem(eLineType.LINE_ITEM_CHARGE, nIndex, out sItemId, out sName, out sUPC, out quantity, out solePrice, out bandPrice, out amount);
		}
		#endregion

		#region Public accessors for memeber variables.

		/// <summary>
		/// CurrencyMode, PricesIncludeTax, TaxEverything and DecimalPlaces read and write the
		/// object PricingDataObj returns rather than fields of this calculator, so their values are
		/// kept there.
		/// </summary>
		public eCurrencyMode CurrencyMode { get { return PricingDataObj.CurrencyMode; } set { PricingDataObj.CurrencyMode = value; } }
		public bool DoNotTaxWhenCurrencyModeIsUnits { get { return m_bDoNotTaxWhenCurrencyModeIsUnits; } set { m_bDoNotTaxWhenCurrencyModeIsUnits = value; } }
		public bool PricesIncludeTax { get { return PricingDataObj.PricesIncludeTax; } set { PricingDataObj.PricesIncludeTax = value; } }
		public bool TaxEverything { get { return PricingDataObj.TaxEverything; } set { PricingDataObj.TaxEverything = value; } }
		public int DecimalPlaces { get { return PricingDataObj.DecimalPlaces; } set { PricingDataObj.DecimalPlaces = value; } }
		/// <summary>
		/// Changing CalcDetailedLineItems does not mark the lists dirty; it only affects the next
		/// build.
		/// </summary>
		public bool CalcDetailedLineItems { get { return m_bCalcDetailedLineItems; }set { m_bCalcDetailedLineItems = value; } }
		/// <summary>
		/// SortBy likewise applies only to lists built after it is set.
		/// </summary>
		public eSortType SortBy {get{return m_sortType;} set{m_sortType = value;}}

		#endregion

		#region init functions


		/// <summary>
		/// Returns the LINE_ITEM_ALL count, so an order with nothing priceable returns 0 even
		/// though the three total rows still answer GetLineItem.
		/// </summary>
		public int InitFromOrder([MarshalAs(UnmanagedType.IUnknown)] object pOrderPricingAccessor)
		{
			try
			{
				if ( pOrderPricingAccessor == null )
				{
					throw new ArgumentNullException("pOrderPricingAccessor");
				}

				// The mechanism, read and embedded casts are required; a missing interface throws
				// InvalidCastException, which the catch turns into ArgumentException.
				m_pPricingMechanism = (IOrderPricingMechanism)pOrderPricingAccessor;
				// We can make this cast without throwing an exception because we already determined what class
				// we're dealing with in the DLL which calls us, and we know more than one interface is implemented 
				// (IOrderPricingMechanism being the first).
				m_pOrderPricingAccessor = (IOrderPricingAccessor)pOrderPricingAccessor;
				m_pEmbeddedOrderPricingAccessor = (IEmbeddedOrderPricingAccessor)pOrderPricingAccessor;

				// Gain write access only if supported.
				if ( pOrderPricingAccessor is IOrderPricingRWAccessor )
				{
					// Write access is optional here, unlike in PutPricingInfo(object, bool);
					// without it PutPricingInfo(bool) fails and the charge and creative lookups
					// use read-only overloads.
					m_pOrderPricingRWAccessor = (IOrderPricingRWAccessor)pOrderPricingAccessor;
				}
				else
				{
					m_pOrderPricingRWAccessor = null;
				}

				this.InvoiceComments = ((IOrderPricingAccessor)pOrderPricingAccessor).InvoiceComments;
			}
			catch ( Exception ex )
			{
                string sErr = "Pricing Calculator class failed to init due to an error being caught while cast the input parameter pOrderPricingAccessor. Error = " + ex.ToString();
                this.m_Log.LogErr(sErr);
				throw new ArgumentException("Problem with argument pOrderPricingAccessor", ex);
			}
			
			try
			{
				// For the database-or-POS mechanism the order contents and band records are
				// gathered first; the embedded path reads everything later in InitLineItems.
				if (m_pPricingMechanism.OrderPricingMechanism == tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS)
				{
					// Refresh other info about the order.
					InitOrderInfoWhenPricesComeFmDBOrPOS();
				}
			}
			catch ( Exception ex )
			{
                string sErr = "Pricing Calculator class failed to init due to an error being caught"+
					" while trying to get info about what was ordered." + ex.ToString();
                this.m_Log.LogErr(sErr);
				throw new Exception(sErr, ex);
			}
			
			try
			{
				// InitLineItems clears the dirty flag and builds the priced lists, so the count
				// returned describes this order.
				InitLineItems();
				return GetNumLineItems(eLineType.LINE_ITEM_ALL);
			}
			catch ( Exception ex )
			{
				string sErr = "Pricing Calculator class failed to init due to an error being caught."+
					"while trying to initialize line items.";
                this.m_Log.LogErr(sErr);
				throw new Exception(sErr, ex);
			}
		
		}

		/// <summary>
		/// Sorts in up to three steps: with arr[0] as the IComparer, then an optional duplicate
		/// merge, then a final sort by the items' natural order or by the comparer
		/// SortCompareChooser gives for m_sortType. Using arr[0] as the comparer needs a non-empty
		/// list whose items implement IComparer.
		/// </summary>
		internal void SortProductLineItems(ref ArrayList arr, bool bEliminateDuplicates)
		{
			if ( arr.Count > 0 )
			{
				arr.Sort((IComparer)arr[0]);

				if ( bEliminateDuplicates )
				{
					// The list is passed by ref because EliminateDuplicates replaces it with a new
					// ArrayList.
					EliminateDuplicates(ref arr);
				}

				if ( m_sortType == eSortType.SORT_NORMAL )
				{
					arr.Sort();
				}
				else
				{
					SortCompareChooser choosy = new SortCompareChooser();
					IComparer comparer = choosy.GetSortCompare(m_sortType);
					arr.Sort(comparer);
				}

			}
		}
		
		/// <summary>
		/// The flag is cleared before the rebuild, so a rebuild that throws is not retried on the
		/// next read.
		/// </summary>
		private void InitLineItems()
		{
			m_bIsDirty = false;
		
			if (m_pPricingMechanism.OrderPricingMechanism == tagOrderPricingMechanism.PRICESCOMEFrom_DBORPOS)
			{
				InitLineItemsWhenPricingComesFmDBOrPOS();
			}
			else
			{
				InitLineItemsWhenPricesComeFmOrder();
			}
		}//InitLineItems()
		
		/// <summary>
		/// Fresh lists and cleared maps keep anything from an earlier order from carrying over;
		/// m_OrderLevelPromotions and m_Taxes are replaced by the calls below.
		/// </summary>
		private void InitLineItemsWhenPricesComeFmOrder()
		{
			m_Products = new ArrayList();
			m_Charges = new ArrayList();
			m_Fees = new ArrayList();
			m_Bands.Clear();
			m_ProdUniqueIdToUsageInfoMap.Clear( );

			//this should stay here, tax calc'd below, disrupt it at your peril..
			m_nNetAmount = m_pEmbeddedOrderPricingAccessor.EmbeddedNetAmount;
			// Net amount and amount due come straight from the order; the tax step below fills
			// m_Taxes and m_nTotalTaxes but does not add to these.
			m_nAmountDue = m_pEmbeddedOrderPricingAccessor.EmbeddedAmountDue;

			// Products are read before charges, taxes and order-level promotions; each step builds
			// its own list and none depends on another's results.
			InitProductLinesWhenPricesComeFmOrder( m_pEmbeddedOrderPricingAccessor );

			InitChargeLinesWhenPricesComeFmOrder( m_pEmbeddedOrderPricingAccessor );

			InitTaxLinesWhenPricesComeFmOrder( m_pEmbeddedOrderPricingAccessor );

			InitOrderLevelPromotionLinesWhenPricesComeFmOrder( m_pEmbeddedOrderPricingAccessor );

		}//InitLineItemsWhenPricesComeFmOrder()

		/// <summary>
		/// Each embedded product becomes a product-proper line followed by its charges and then its
		/// promotions, inserted directly after it so that revenue writing can find the parent by
		/// position.
		/// </summary>
		internal void InitProductLinesWhenPricesComeFmOrder( IEmbeddedOrderPricingAccessor pEmbeddedOrderPricingAccessor )
		{
			// Ask how many products and charges the Order has.
			int nNumProd = pEmbeddedOrderPricingAccessor.NumEmbeddedProducts;
			m_Products = new ArrayList( nNumProd );

			// Loop through each product getting whatever extra info is needed by the Pricing Calculator
			for ( int x = 0; x < nNumProd; x++ )
			{
				PricingLineItem pli = new PricingLineItem();
				pli.type = eLineType.LINE_ITEM_PRODUCT;
				pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER;


				int nEmbeddedUniqueId, nNumCharges, nNumPromotions ;

				// GetEmbeddedProduct returns the line amount and supplies the other fields through
				// out arguments.
				pli.amount = pEmbeddedOrderPricingAccessor.GetEmbeddedProduct( x, out nEmbeddedUniqueId, out pli.name, out pli.solePrice, out pli.quantity, out pli.UPC, 
						out nNumPromotions, out nNumCharges, out pli.serviceLevel);

				// The name doubles as the id of the line item.
				pli.id = pli.name;

                //activity monitoring
                pli.arrUsageInfo = new List<UsageInfo>( );

                // no embedded product data from device
                if ( nEmbeddedUniqueId != -1 )
                {
                    // A unique id of -1 marks a product with no usage record; such a line gets no
                    // usage info and its revenue is never written. Otherwise one usage info
                    // carries the whole quantity and amount.
                    pli.arrUsageInfo.Add( new UsageInfo( nEmbeddedUniqueId, pli.quantity, pli.solePrice, pli.amount) );

                    //we should also log into the prodUniqueIdToUsageInfoMap map
                    if (CalcDetailedLineItems)
                    {
                        // The usage info is registered for GetProductPricing only when detailed
                        // line items are on.
                        m_ProdUniqueIdToUsageInfoMap[((long)nEmbeddedUniqueId)] = pli.arrUsageInfo[0];
                    }
                }

				// Determine whether or not item is a new one or just another instance of something already existing.
				int nIndex = AddOrMergePricingLineItem(pli, ref m_Products);
				// A product matching an earlier one in name, UPC and sole price is merged into it
				// and nIndex is that line's position, so this product's charges attach after the
				// merged line.
				int nCurrentParentNameIndex = nIndex;

				// Loop through charges and promotions for product.
				for ( int nIndexCharges = 0; nIndexCharges < nNumCharges; nIndexCharges++ )
				{
					PricingLineItem pliCharge = new  PricingLineItem();
					pliCharge.type = eLineType.LINE_ITEM_PRODUCT;
					pliCharge.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CHARGE;

					int nChargeUniqueId;
                    pliCharge.amount = pEmbeddedOrderPricingAccessor.GetEmbeddedProductCharge(x, nIndexCharges, out nChargeUniqueId, 
							out pliCharge.name, out pliCharge.solePrice, out pliCharge.quantity, out pliCharge.UPC);

					pliCharge.id = pliCharge.name;

					// Charges carry no service level, hence -1.
					pliCharge.serviceLevel = -1;

					//activity monitoring
					pliCharge.arrUsageInfo = new List<UsageInfo>();
					if (nChargeUniqueId != -1)
					{
						// The parent product's unique id is stored on the charge's usage info so
						// revenue writing can add the charge to that product.
						pliCharge.arrUsageInfo.Add( new UsageInfo( nChargeUniqueId, pliCharge.quantity,
							pliCharge.solePrice, pliCharge.amount,nEmbeddedUniqueId ) );
					}

					// The index of the charge just placed becomes the start point for the
					// promotions, so promotions land after this product's charges; with no charges
					// they start right after the product.
					nCurrentParentNameIndex = AddOrMergeProductRelatedLineItem(nIndex, pliCharge, m_Products);

				}
				for ( int nIndexPromos = 0; nIndexPromos < nNumPromotions; nIndexPromos++ )
				{
                    PricingLineItem pliPromotion = new PricingLineItem();
					pliPromotion.type = eLineType.LINE_ITEM_PRODUCT;
					pliPromotion.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION;

					int nChargeUniqueId;
					pliPromotion.amount = pEmbeddedOrderPricingAccessor.GetEmbeddedProductPromotion( x, nIndexPromos, out nChargeUniqueId, 
						out pliPromotion.name, out pliPromotion.solePrice, out pliPromotion.quantity, out pliPromotion.UPC );

					pliPromotion.id = pliPromotion.name;

					pliPromotion.serviceLevel = -1;

					//activity monitoring
					pliPromotion.arrUsageInfo = new List<UsageInfo>();
					if (nChargeUniqueId != -1)
					{
						pliPromotion.arrUsageInfo.Add( new UsageInfo( nChargeUniqueId, pliPromotion.quantity,
							pliPromotion.solePrice, pliPromotion.amount, nEmbeddedUniqueId ) );
					}


					// Scanning starts after the last placed charge, and a promotion never merges
					// with a charge because the subtype must match.
					AddOrMergeProductRelatedLineItem(nCurrentParentNameIndex, pliPromotion, m_Products);
				}
			}//for ( int x = 0; x < nNumProd; x++ )

		}//InitProductLinesWhenPricesComeFmOrder( pEmbeddedOrderPricingAccessor )

		/// <summary>
		/// Each embedded order charge becomes a charge line; charges with the same name, UPC and
		/// sole price merge into one line with summed quantity and amount.
		/// </summary>
		internal void InitChargeLinesWhenPricesComeFmOrder( IEmbeddedOrderPricingAccessor pEmbeddedOrderPricingAccessor )
		{
			// Ask how many charges the Order has.
			int nNumCharges = pEmbeddedOrderPricingAccessor.NumEmbeddedCharges;
			m_Charges = new ArrayList( nNumCharges );

			// Loop through each charge getting whatever extra info is needed by the Pricing Calculator
			for ( int x = 0; x < nNumCharges; x++ )
			{
				PricingLineItem pli = new PricingLineItem();
				pli.type = eLineType.LINE_ITEM_CHARGE;
                pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

				int nUniqueId;
				pli.amount = pEmbeddedOrderPricingAccessor.GetEmbeddedServiceCharge( x, out nUniqueId, 
					out pli.name, out pli.solePrice, out pli.quantity, out pli.UPC );

				pli.id = pli.name;

				pli.serviceLevel = -1;

				//activity monitoring
				pli.arrUsageInfo = new List<UsageInfo>();
				if (nUniqueId != -1)
				{
					pli.arrUsageInfo.Add( new UsageInfo( nUniqueId, pli.quantity, pli.solePrice, pli.amount) );
				}


                // Determine whether or not item is a new one or just another instance of something already existing.
				AddOrMergePricingLineItem(pli, ref m_Charges);
			}//for ( int x = 0; x < nNumCharges; x++ )
		}//InitChargeLinesWhenPricesComeFmOrder( pEmbeddedOrderPricingAccessor )

		/// <summary>
		/// Built exactly like the order charges, but into m_OrderLevelPromotions with the
		/// order-level promotion type.
		/// </summary>
		internal void InitOrderLevelPromotionLinesWhenPricesComeFmOrder( IEmbeddedOrderPricingAccessor pEmbeddedOrderPricingAccessor )
		{
			// Ask how many promotions the Order has.
			int nNumPromotions = pEmbeddedOrderPricingAccessor.NumEmbeddedOrderLevelPromotions;
			m_OrderLevelPromotions = new ArrayList( nNumPromotions );

			// Loop through each promotion getting whatever extra info is needed by the Pricing Calculator
			for ( int x = 0; x < nNumPromotions; x++ )
			{
				PricingLineItem pli = new PricingLineItem();
				pli.type = eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION;
				pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

				int nUniqueId;
				pli.amount = pEmbeddedOrderPricingAccessor.GetEmbeddedOrderLinePromotion( x, out nUniqueId, 
					out pli.name, out pli.solePrice, out pli.quantity, out pli.UPC );

				pli.id = pli.name;

				pli.serviceLevel = -1;

				//activity monitoring
				pli.arrUsageInfo = new List<UsageInfo>();
				if (nUniqueId != -1)
				{
					pli.arrUsageInfo.Add( new UsageInfo( nUniqueId, pli.quantity, pli.solePrice, pli.amount) );
				}


                // Determine whether or not item is a new one or just another instance of something already existing.
				AddOrMergePricingLineItem(pli, ref m_OrderLevelPromotions);
			}//for ( int x = 0; x < nNumPromotions; x++ )
		}//InitOrderLevelPromotionLinesWhenPricesComeFmOrder( pEmbeddedOrderPricingAccessor )

		/// <summary>
		/// m_nTotalTaxes is reset and rebuilt as the sum of the embedded tax amounts; taxes are
		/// never merged, so m_Taxes has one entry per embedded tax.
		/// </summary>
		internal void InitTaxLinesWhenPricesComeFmOrder( IEmbeddedOrderPricingAccessor pEmbeddedOrderPricingAccessor )
		{
			m_nTotalTaxes = 0;
			int nNumTaxes = pEmbeddedOrderPricingAccessor.NumEmbeddedTaxes;

			m_Taxes = new PricingLineItem[ nNumTaxes ];

			for ( int x = 0; x < nNumTaxes; x++ )
			{
				m_Taxes[x] = new PricingLineItem();
				int nUniqueId;
				// For a tax, solePrice receives the value GetEmbeddedTax returns after the name;
				// quantity, type and subtype keep their defaults.
				m_Taxes[x].amount = pEmbeddedOrderPricingAccessor.GetEmbeddedTax( x, out nUniqueId, 
					out m_Taxes[x].name, out m_Taxes[x].solePrice );

				m_Taxes[x].id = m_Taxes[x].name;

				m_Taxes[x].serviceLevel = -1;
		
				m_nTotalTaxes += m_Taxes[x].amount;
			}
		}//InitTaxLinesWhenPricesComeFmOrder( IEmbeddedOrderPricingAccessor pEmbeddedOrderPricingAccessor )

        /// <summary>
        /// Adds a line or merges it into an equal one and returns its index; the list is created
        /// when null, which is why it is passed by ref.
        /// </summary>
        internal int AddOrMergePricingLineItem(PricingLineItem pli, ref ArrayList arrPLI)
        {
            if (arrPLI == null)
            {
                arrPLI = new ArrayList();
            }

            for (int x = 0; x < arrPLI.Count; x++)
            {
                PricingLineItem pliCurrent = (PricingLineItem)arrPLI[x];
                // The merge key is name, UPC and sole price; a match adds quantity and amount,
                // appends the usage infos and returns the existing index. Service level is not
                // part of the key.
                if (pliCurrent.name == pli.name &&
                    pliCurrent.UPC == pli.UPC &&
                     pliCurrent.solePrice == pli.solePrice
                   )
                {
                    pliCurrent.quantity += pli.quantity;
                    pliCurrent.amount += pli.amount;

                    //advanced mode: we may get another instance of the object those ucode isn't exactly the same, so merge it into the
                    // existing instance
                    pliCurrent.arrUsageInfo.AddRange(pli.arrUsageInfo);

                    return x;
                }
            }

            // Only products are inserted by service level, and only when the SortBy property is set to SORT_SERVICE_LEVEL.
            if (pli.type == eLineType.LINE_ITEM_PRODUCT &&
                 this.m_sortType == eSortType.SORT_SERVICE_LEVEL)
            {
                // Insert product in order of service level. This is different than the sort() function,
                // which compares in another order first.  Since products can't be merged, order is not
                // a problem.
                for (int x = 0; x < arrPLI.Count; x++)
                {
                    // Inserts before the first line with a higher service level, so levels [1, 3]
                    // plus a new 2 give [1, 2, 3] and return index 1; equal levels keep arrival
                    // order.
                    PricingLineItem pli2 = (PricingLineItem)arrPLI[x];
                    if (pli2.serviceLevel > pli.serviceLevel)
                    {
                        arrPLI.Insert(x, pli);
                        return x;
                    }
                }
            }

            // Otherwise the line goes to the end and its new index is returned.
            arrPLI.Add(pli);
            return arrPLI.Count - 1;
        }

        /// <summary>
        /// Places a product's charge or promotion in the run of lines after its parent. A null list
        /// or a start index outside the list throws.
        /// </summary>
        internal int AddOrMergeProductRelatedLineItem(int startingIndex, PricingLineItem productRelatedPLI,
             ArrayList arrPLI)
        {
            if (arrPLI == null)
            {
                throw new ArgumentException("arrPLI is null");
            }

            if (startingIndex < 0 ||
            startingIndex >= arrPLI.Count)
            {
                throw new ArgumentOutOfRangeException("productPLIIndex", startingIndex,
                    "productPLIIndex is out of range b/c count if arrPLI is " + arrPLI.Count);
            }

            // Scans the run of non-product-proper lines after the start and stops at the next
            // product-proper line or the end; a match on subtype, name, UPC and sole price merges
            // in place. For [P1, C1, P2] and a new charge after P1 that does not match C1, it is
            // inserted at index 2, before P2.
            int x = startingIndex + 1;
            for (; x < arrPLI.Count && ((PricingLineItem)arrPLI[x]).subtype != eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER; x++)
            {
                PricingLineItem pliCurrent = (PricingLineItem)arrPLI[x];
                //merge fee if it's the same
                if (pliCurrent.subtype == productRelatedPLI.subtype &&
                    pliCurrent.name == productRelatedPLI.name &&
                    pliCurrent.UPC == productRelatedPLI.UPC &&
                    pliCurrent.solePrice == productRelatedPLI.solePrice)
                {
                    pliCurrent.quantity += productRelatedPLI.quantity;
                    pliCurrent.amount += productRelatedPLI.amount;
                    pliCurrent.arrUsageInfo.AddRange(productRelatedPLI.arrUsageInfo);
                    return x;
                }
            }
            // x is now the end of that run, so the new line becomes the last of its product's
            // related lines and its index is returned.
            arrPLI.Insert(x, productRelatedPLI);
            return x;
        }

        /// <summary>
        /// With remote pricing this returns at once, keeping the totals, fees and taxes set by the
        /// service branch of InitOrderInfoWhenPricesComeFmDBOrPOS.
        /// </summary>
        private void InitLineItemsWhenPricingComesFmDBOrPOS()
        {
            if (UseLocalPricing == false)
                return;

            m_nNetAmount = 0;
            m_nAmountDue = 0;
            m_nNetAmountBaseForOrderLevelChargeRate = 0;
            m_nAmountDueBaseForOrderLevelChargeRate = 0;
            m_nNetAmountBaseForOrderLevelPromotionRate = 0;
            m_nAmountDueBaseForOrderLevelPromotionRate = 0;
            // All totals and rate bases are zeroed because every step below adds into them.
            m_nTotalTaxes = 0;

            m_Fees = new ArrayList();
            // The tax lists are rebuilt from scratch on each pass.
            m_Taxes = null;
            m_PossibleTaxes = null;

            // Fees go first so they count toward both order-level rate bases; band prices then set
            // product and charge amounts, and own-priced charges come last because their rates
            // read the bases the earlier steps built.
            InitLineItemsWhenPricingComesFmDBOrPOS_Fees();

            FillInRemainingBandData();

            InitLineItemsWhenPricingComesFmDBOrPOS_ChargesWithOwnPricing();

            // If its negative, make it zero.
            m_nAmountDue = (m_nAmountDue > 0) ? m_nAmountDue : 0;
            // A negative total is clamped to zero before taxes are computed from it.
            m_nNetAmount = (m_nNetAmount > 0) ? m_nNetAmount : 0;


            // In units mode with DoNotTaxWhenCurrencyModeIsUnits set, no tax is computed; an order
            // with no products, charges or fees also ends with an empty tax list through the final
            // else.
            if (PricingDataObj.CurrencyMode == eCurrencyMode.UNITS_CURRENCY_MODE && m_bDoNotTaxWhenCurrencyModeIsUnits)
            {
                m_Taxes = new PricingLineItem[0];
            }
            else if (m_Products.Count > 0 || m_Charges.Count > 0 || m_Fees.Count > 0)
            {

                // Every tax defined in the pricing data is loaded as a candidate with its id,
                // name, rate, rounding rule, the priceable item ids it covers and the ids of other
                // taxes it covers.
                int numTaxes = PricingDataObj.GetNumberOfPriceableItems(ePriceableItemType.PRICEABLE_ITEM_TAX);

                m_PossibleTaxes = new TaxItem[numTaxes];
                for (int x = 0; x < numTaxes; x++)
                {
                    m_PossibleTaxes[x] = new TaxItem();
                    PricingDataObj.GetTaxData(x, out m_PossibleTaxes[x].id, out m_PossibleTaxes[x].name,
                        out m_PossibleTaxes[x].rate, out m_PossibleTaxes[x].eRoundRule,
                        out m_PossibleTaxes[x].priceableItemsIdsTaxed, out m_PossibleTaxes[x].taxIdsTaxed);
                }

                // The inclusive calculation takes tax out of amounts that already contain it; the
                // exclusive one computes tax to add on top.
                if (PricesIncludeTax)
                {
                    CalculateTaxesWhenIncluded();
                }
                else
                {
                    CalculateTaxesWhenExcluded();
                }

                // Count the number of taxes that apply.
                int numTaxesApplied = 0;
                foreach (TaxItem ti in m_PossibleTaxes)
                {
                    // A tax counts if its rounded amount is positive, or if it has a positive rate
                    // and a positive amount before rounding that rounded to zero; such a tax shows
                    // as a zero line. A tax with a negative amount is left out.
                    if (ti.amount > 0 || (ti.amount == 0 && ti.amountBeforeRounding > 0 && ti.rate > 0))
                    {
                        numTaxesApplied++;
                    }
                }

                if (numTaxesApplied == 0)
                {
                    // No taxes apply, so don't bother initializing them.
                    m_Taxes = new PricingLineItem[0];
                }
                else
                {
                    // m_Taxes is sized to the exact count, so the second pass must use the same
                    // test as the count above or the array would overflow or keep empty slots.
                    m_Taxes = new PricingLineItem[numTaxesApplied];

                    int nIndex = 0;

                    foreach (TaxItem ti in m_PossibleTaxes)
                    {
                        if (ti.amount > 0 || (ti.amount == 0 && ti.amountBeforeRounding > 0 && ti.rate > 0))
                        {
                            m_Taxes[nIndex] = new PricingLineItem();
                            m_Taxes[nIndex].id = ti.id;
                            m_Taxes[nIndex].name = ti.name;
                            m_Taxes[nIndex].amount = ti.amount;
                            // On tax lines solePrice carries the rate, not a price.
                            m_Taxes[nIndex].solePrice = ti.rate;
                            m_Taxes[nIndex].quantity = 1;
                            m_Taxes[nIndex].type = eLineType.LINE_ITEM_TAX;
                            m_Taxes[nIndex].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

                            m_nTotalTaxes += ti.amount;

                            if (!PricesIncludeTax)
                            {
                                // Exclusive tax is added to the amount due; inclusive tax is
                                // already inside it.
                                m_nAmountDue += ti.amount;
                            }

                            nIndex ++ ;
                        }
                    }
                }



			}
			else
			{
				m_Taxes = new PricingLineItem[0];
			}

			if (PricesIncludeTax)
			{
				// With inclusive prices the net amount is recomputed as amount due minus tax, so
				// 110.00 due with 10.00 tax gives 100.00 net.
				m_nNetAmount = m_nAmountDue - m_nTotalTaxes;
			}
			 
		} // end of InitLineItemsWhenPricingComesFmDBOrPOS()

        /// <summary>
        /// Adds a line for every fee in the pricing data with a positive amount.
        /// </summary>
        private void InitLineItemsWhenPricingComesFmDBOrPOS_Fees()
        {
            // No fee is added to an order with no products and no charges.
            if (m_Products.Count == 0 && m_Charges.Count == 0)
            {
                return; // you can't order fees w/out ordering anything else.
            }

            int numFees = PricingDataObj.GetNumberOfPriceableItems(ePriceableItemType.PRICEABLE_ITEM_FEE);

            for (int x = 0; x < numFees; x++)
            {
                PricingLineItem pli = new PricingLineItem();

                PricingDataObj.GetFeeData(x, out pli.id, out pli.name, out pli.UPC, out pli.amount);

                // Each fee with a positive amount becomes a quantity-1 line and adds to both
                // totals and to all four rate bases.
                if (pli.amount > 0)
                {
                    pli.type = eLineType.LINE_ITEM_FEE;
                    pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;
                    pli.quantity = 1;

                    m_Fees.Add(pli);

                    m_nAmountDue += pli.amount;
                    m_nNetAmount += pli.amount;
                    m_nAmountDueBaseForOrderLevelChargeRate += pli.amount;
                    m_nNetAmountBaseForOrderLevelChargeRate += pli.amount;
                    m_nAmountDueBaseForOrderLevelPromotionRate += pli.amount;
                    m_nNetAmountBaseForOrderLevelPromotionRate += pli.amount;

                }
            }
        }

        /// <summary>
        /// For each band record (one per priceable item id) fetches prices for the combined
        /// quantity, spreads the band price over the lines sharing it, sets each line's amount and
        /// adds it to the totals; products and charges are handled by separate branches.
        /// </summary>
        private void FillInRemainingBandData()
        {


            foreach (DictionaryEntry de in m_Bands)
            {
                ((BandPricing)de.Value).amountAcrossThingsUsingThisItem = 0;

                // Getting UPC and band price.
                decimal decTotalPercentageCharge, decTotalBandAmount;
                // GetDataForQty is asked with the band's total quantity across all its lines, so
                // quantity breaks apply to the combined count; it fills the sole price, band price
                // and UPC.
                PricingDataObj.GetDataForQty(((BandPricing)de.Value).priceableItemId,
                    ((BandPricing)de.Value).quantity, out decTotalPercentageCharge, out ((BandPricing)de.Value).bandPrice, out ((BandPricing)de.Value).UPC);

                // An overridden band keeps the sole price stored on it and has its band price set
                // to zero.
                if (!((BandPricing)de.Value).bPriceIsOverridden)
                {
                    ((BandPricing)de.Value).solePrice = decTotalPercentageCharge;
                }
                else
                {
                    ((BandPricing)de.Value).bandPrice = 0;
                }

                // The band price is split evenly over the lines sharing it and truncated, and the
                // remainder goes to the first matching line; if 1.00 over three lines truncates to
                // 0.33, the remainder is 1.00 - 0.99 = 0.01.
                decTotalBandAmount = ((BandPricing)de.Value).bandPrice / ((BandPricing)de.Value).numLineItemsUsingThisItem;
                decTotalBandAmount = PricingData.RemoveDecimalPoint(decTotalBandAmount, this.DecimalPlaces);
                decTotalBandAmount = decimal.Floor(decTotalBandAmount);
                decTotalBandAmount = PricingData.RestoreDecimalPoint(decTotalBandAmount, this.DecimalPlaces);
                decimal bandAmtRmdr = ((BandPricing)de.Value).bandPrice - decTotalBandAmount * ((BandPricing)de.Value).numLineItemsUsingThisItem;
                bool bRmdrDone = (bandAmtRmdr == 0);
                // Product bands price lines in m_Products; other bands price order charges or,
                // failing that, order-level promotions.
                if (((BandPricing)de.Value).type == ePriceableItemType.PRICEABLE_ITEM_PRODUCT)
                {

                    for (int x = 0; x < m_Products.Count; x++)
                    {
                        PricingLineItem pli = (PricingLineItem)m_Products[x];

                        // calculate each line item for this pli
                        if (((BandPricing)de.Value).priceableItemId == pli.priceableItemId)
                        {
                            pli.solePrice = ((BandPricing)de.Value).solePrice;
                            pli.bandPrice = decTotalBandAmount;
                            pli.UPC = ((BandPricing)de.Value).UPC;

                            if (!bRmdrDone)
                            {
                                pli.bandPrice += bandAmtRmdr;
                                bRmdrDone = true;
                            }

                            // A line's amount is its share of the band price plus the sole price
                            // times quantity: 0.34 + 2.00 * 5 = 10.34 for the first line of the
                            // example.
                            pli.amount = pli.bandPrice + pli.solePrice * pli.quantity;



                            //(note we set the amount accrued for this object

                            //this check is needed because since products have their own charges, this code
                            // could possibly get called twice

                            if (((BandPricing)de.Value).amountAcrossThingsUsingThisItem == 0)

                            {
                                ((BandPricing)de.Value).amountAcrossThingsUsingThisItem = pli.amount;
                            }
                            else
                            {
                                ((BandPricing)de.Value).amountAcrossThingsUsingThisItem += pli.amount;
                            }

                            // Product amounts feed both totals and all four rate bases.
                            m_nAmountDue += pli.amount;
                            m_nNetAmount += pli.amount;

                            m_nAmountDueBaseForOrderLevelChargeRate += pli.amount;
                            m_nNetAmountBaseForOrderLevelChargeRate += pli.amount;

                            m_nAmountDueBaseForOrderLevelPromotionRate += pli.amount;
                            m_nNetAmountBaseForOrderLevelPromotionRate += pli.amount;

                            // Detailed mode splits the line amount over usage infos as the revenue
                            // writer does: truncated unit price times qty plus an even truncated
                            // share of the leftover, with what is left going to the first usage
                            // info. Only Floor is used here, with no Ceiling branch for negative
                            // amounts.
                            if (m_bCalcDetailedLineItems)
                            {
                                if (pli.arrUsageInfo.Count == 0)
                                {
                                    this.m_Log.LogErr("UsageInfo collection is empty so we won't be setting specific product usage info (priceableitemid = " + pli.priceableItemId + ", item id = " + pli.id + ")");
                                    // Skips to the next product line; this line's amount has
                                    // already been added to the totals above.
                                    continue;
                                }

                                //unit price should be calc'd as amount/quantity as a decimal with a rounding rule (works like a cash register)
                                decimal decUnitPrice = pli.amount / pli.quantity;
                                decUnitPrice = PricingData.RemoveDecimalPoint(decUnitPrice, this.DecimalPlaces);
                                decUnitPrice = decimal.Floor(decUnitPrice);
                                decUnitPrice = PricingData.RestoreDecimalPoint(decUnitPrice, this.DecimalPlaces);

                                //remainder = total price minus that which can be accounted for by unit prices
                                decimal decMainRemainder = pli.amount - decUnitPrice * pli.quantity;

                                //distribute the remainder amongst line items
                                decimal decShareOfMainRemainder = decMainRemainder / pli.arrUsageInfo.Count;
                                decShareOfMainRemainder = PricingData.RemoveDecimalPoint(decShareOfMainRemainder, this.DecimalPlaces);
                                decShareOfMainRemainder = decimal.Floor(decShareOfMainRemainder);
                                decShareOfMainRemainder = PricingData.RestoreDecimalPoint(decShareOfMainRemainder, this.DecimalPlaces);

                                decMainRemainder -= decShareOfMainRemainder * pli.arrUsageInfo.Count;

                                bool bMainRmdrDone = (decMainRemainder == 0);

                                for (int nLines = 0; nLines < pli.arrUsageInfo.Count; nLines++)
                                {
                                    // If 10.34 over quantity 5 truncates to 2.06, the leftover is
                                    // 0.04; with usage qtys 3 and 2 and a share of 0.02, the
                                    // contributions are 6.20 and 4.14, adding up to 10.34.
                                    decimal decContribution = decShareOfMainRemainder + decUnitPrice * pli.arrUsageInfo[nLines].qty;

                                    //if we have remainder, assign it to 1st line item
                                    if (!bMainRmdrDone)
                                    {
                                        decContribution += decMainRemainder;
                                        bMainRmdrDone = true;
                                    }

                                    pli.arrUsageInfo[nLines].contributionToLineItemAmt = decContribution;

                                    //we also do the same thing to calc the unit price
                                    pli.arrUsageInfo[nLines].unitPrice = decContribution / pli.arrUsageInfo[nLines].qty;
                                    // Each usage's unit price is its contribution over its qty,
                                    // truncated the same way, so 4.14 over 2 gives 2.07 and 6.20
                                    // over 3 gives 2.066..., which truncates to 2.06 at two
                                    // places; the usage info is then registered in the map for
                                    // GetProductPricing.
                                    pli.arrUsageInfo[nLines].unitPrice = PricingData.RemoveDecimalPoint(pli.arrUsageInfo[nLines].unitPrice,
                                        this.DecimalPlaces);
                                    pli.arrUsageInfo[nLines].unitPrice = decimal.Floor(pli.arrUsageInfo[nLines].unitPrice);
                                    pli.arrUsageInfo[nLines].unitPrice = PricingData.RestoreDecimalPoint(pli.arrUsageInfo[nLines].unitPrice,
                                        this.DecimalPlaces);

                                    // tell the map that we can offer this value up for scrutiny
                                    m_ProdUniqueIdToUsageInfoMap[(long)pli.arrUsageInfo[nLines].uniqueIdNum] = pli.arrUsageInfo[nLines];
                                }

                            }
                        }
                    }//for ( x = 0; x < m_Products )
                }
                else
                {
                    //we simply copy this information for the charges both order level and regular
                    decimal decThisAmount = FillInRemainingBandData_Charges( (BandPricing)(de.Value), decTotalBandAmount, m_Charges,
                        bandAmtRmdr, ref bRmdrDone );

                    // Band-priced charges add to the totals and the promotion-rate base only; they
                    // are left out of the charge-rate base, so order-level charge rates do not
                    // apply to them.
                    m_nAmountDue += decThisAmount;

                    m_nNetAmount += decThisAmount;

                    //but these increment the net amount for the purposes of obtaining order level product charges
                    m_nAmountDueBaseForOrderLevelPromotionRate += decThisAmount;
                    m_nNetAmountBaseForOrderLevelPromotionRate += decThisAmount;

                    // If something is supposed to be free, it will not show up in product charges.
                    if (decThisAmount == 0)
                    {
                        // Order-level promotions are priced from the band only when nothing in
                        // m_Charges matched; the shared remainder flag carries over, so the
                        // remainder is not given out twice. These amounts reach the totals but no
                        // rate base.
                        decThisAmount = FillInRemainingBandData_Charges((BandPricing)(de.Value), decTotalBandAmount, m_OrderLevelPromotions, bandAmtRmdr, ref bRmdrDone);
                        m_nAmountDue += decThisAmount;
                        m_nNetAmount += decThisAmount;
                    }

                }



            }//foreach ( DictionaryEntry de in m_Bands )
        }

        /// <summary>
        /// Prices every line in lineItems with this band's priceable item id, giving the remainder
        /// to the first one if the ref flag shows it is still unassigned, and returns the sum of
        /// their amounts for the caller to add to the totals.
        /// </summary>
        private decimal FillInRemainingBandData_Charges(BandPricing bandPricing, decimal bandPricePerLineItem, ArrayList lineItems, decimal remainder, ref bool bRemainderDone)
        {
            decimal decAmountAdded = 0;

            for (int x = 0; x < lineItems.Count; x++)
            {
                PricingLineItem pli = (PricingLineItem)lineItems[x];

                if (bandPricing.priceableItemId == pli.priceableItemId)
                {
                    pli.solePrice = bandPricing.solePrice;
                    pli.bandPrice = bandPricePerLineItem;
                    pli.UPC = bandPricing.UPC;

                    if (!bRemainderDone)
                    {
                        pli.bandPrice += remainder;
                        bRemainderDone = true;
                    }

                    // Amount is sole price times quantity plus the band share, the same formula as
                    // for products.
                    pli.amount = pli.solePrice * pli.quantity;
                    pli.amount += pli.bandPrice;

                    if (bandPricing.amountAcrossThingsUsingThisItem == 0)
                    {
                        bandPricing.amountAcrossThingsUsingThisItem = pli.amount;
                    }
                    else
                    {
                        bandPricing.amountAcrossThingsUsingThisItem += pli.amount;
                    }


                    decAmountAdded += pli.amount;
                }

            }

            // this value is returned to the caller (hence decAmountAdded) so that m_nAmountDue and m_nNetAmount can be 
            // updated.
            return decAmountAdded;
        }

        /// <summary>
        /// Three steps in a fixed order: product-level charges and promotions priced from their
        /// parents, then order-level charges from the charge-rate base, then order-level promotions
        /// from the promotion-rate base, which by then includes the order charges.
        /// </summary>
        private void InitLineItemsWhenPricingComesFmDBOrPOS_ChargesWithOwnPricing()
        {
            // here we look for any order line charges or product charges with their own pricing and tally them.

            decimal amountFromCharges = 0;
            decimal amountFromPromotions = 0;
            decimal amountFromOrderCharges = 0;
            decimal amountFromOrderPromotions = 0;

            InitLineItemsWhenPricingComesFmDBOrPOS_ProductChargesWithOwnPricing(
                out amountFromCharges, out amountFromPromotions);

            m_nAmountDue += amountFromCharges + amountFromPromotions;
            m_nNetAmount += amountFromCharges + amountFromPromotions;
            // Product promotions enter the charge-rate base but product charges do not; both enter
            // the promotion-rate base.
            m_nAmountDueBaseForOrderLevelChargeRate += amountFromPromotions;
            m_nNetAmountBaseForOrderLevelChargeRate += amountFromPromotions;
            m_nAmountDueBaseForOrderLevelPromotionRate += amountFromCharges + amountFromPromotions;
            m_nNetAmountBaseForOrderLevelPromotionRate += amountFromCharges + amountFromPromotions;


            amountFromOrderCharges =
            InitLineItemsWhenPricingComesFmDBOrPOS_OrderChargesWithOwnPricing(this.m_Charges, m_nNetAmountBaseForOrderLevelChargeRate);
            m_nAmountDue += amountFromOrderCharges;
            m_nNetAmount += amountFromOrderCharges;

            m_nAmountDueBaseForOrderLevelPromotionRate += amountFromOrderCharges;
            m_nNetAmountBaseForOrderLevelPromotionRate += amountFromOrderCharges;


            amountFromOrderPromotions =
                InitLineItemsWhenPricingComesFmDBOrPOS_OrderChargesWithOwnPricing(this.m_OrderLevelPromotions,
                // promotions have to account for the order charges when the rate is taken here.
                m_nAmountDueBaseForOrderLevelPromotionRate);
            // Order-level promotions are the last step and add to no base.
            m_nAmountDue += amountFromOrderPromotions;
            m_nNetAmount += amountFromOrderPromotions;
        }

        /// <summary>
        /// Prices product-level charges and promotions that have no priceable item id and returns
        /// their summed amounts by subtype.
        /// </summary>
        private void InitLineItemsWhenPricingComesFmDBOrPOS_ProductChargesWithOwnPricing(out decimal amountCharges,
            out decimal amountPromotions)
        {
            amountCharges = 0;
            amountPromotions = 0;

            for (int x = 0; x < m_Products.Count; x++)
            {
                PricingLineItem pli = (PricingLineItem)m_Products[x];
                if (pli.type == eLineType.LINE_ITEM_PRODUCT)
                {
                    if (pli.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CHARGE || pli.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION)
                    {
                        // charges and promotions should not be the type of charges or promos that we can look up in the db.
                        if (pli.priceableItemId == null || pli.priceableItemId.Length <= 0)
                        {
                            decimal decParentSolePrice;
                            decimal decParentBandPrice;
                            int parentQuantity;
                            // Lines with a priceable item id were priced from their bands and are
                            // skipped. A line whose parent cannot be found keeps its values and
                            // adds nothing to the sums.
                            if (GetParentProductPrices(pli, out decParentSolePrice, out decParentBandPrice, out parentQuantity))
                            {
                                if (pli.soleType == eValueType.RATE)
                                    // a charge can be a rate or a fee.
                                {
                                    // A rate charge takes a fraction of the parent's sole price,
                                    // rounded half away from zero to DecimalPlaces; a parent price
                                    // of 2.00 at rate 0.25 gives 0.50.
                                    pli.solePrice = decParentSolePrice * pli.soleRate;
                                    pli.solePrice = decimal.Round(pli.solePrice,
                                        this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);

                                    // (This has nothing to do with destination banding)
                                    if (decParentBandPrice != new decimal(0))
                                    {
                                        // The parent's band price becomes a per-unit share scaled
                                        // by this line's quantity and rate: 1.00 over 4 units, for
                                        // 4 units at 0.25, gives 0.25. Lines priced by value keep
                                        // the sole price set when the charge was read.
                                        decimal decParentBandPriceLineItem = decParentBandPrice / parentQuantity;
                                        pli.bandPrice = decParentBandPriceLineItem * pli.quantity * pli.soleRate;
                                        pli.bandPrice = decimal.Round(pli.bandPrice,
                                            this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);
                                    }
                                }
                                // Amount is band price plus sole price times quantity: 0.25 + 0.50
                                // * 4 = 2.25 in the example.
                                pli.amount = pli.bandPrice + pli.solePrice * pli.quantity;

                                if (pli.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CHARGE)
                                {
                                    amountCharges += pli.amount;
                                }
                                else if (pli.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION)
                                {
                                    amountPromotions += pli.amount;
                                }
                            }
                        }
                    }
                }
            }
            // Each sum is rounded half away from zero to DecimalPlaces before it reaches the
            // totals.
            amountCharges = decimal.Round(amountCharges,
                this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);
            amountPromotions = decimal.Round(amountPromotions,
                this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);

        }

        /// <summary>
        /// Returns the first product-proper line that IsParent reports as the child's parent, with
        /// its sole price, band price and quantity; when none matches it returns false with zero
        /// prices and quantity 1.
        /// </summary>
        private bool GetParentProductPrices(PricingLineItem pliChild, out decimal solePrice, out decimal bandPrice, out int quantity)
        {
            solePrice = 0;
            bandPrice = 0;
            quantity = 1;
            bool bFound = false;

            for (int x = 0; x < m_Products.Count; x++)
            {
                PricingLineItem pli = (PricingLineItem)m_Products[x];
                if (pli.type == eLineType.LINE_ITEM_PRODUCT &&
                    pli.subtype == eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER)
                {
                    if (pli.IsParent(pliChild))
                    {
                        solePrice = pli.solePrice;
                        bandPrice = pli.bandPrice;
                        quantity = pli.quantity;
                        bFound = true;
                        break;
                    }
                }
            }
            return bFound;
        }


        /// <summary>
        /// Prices each line without a priceable item id: rate lines take base times rate, then
        /// every such line's sole price is rounded half away from zero and multiplied by quantity.
        /// Base 95.00 at rate 0.10 gives 9.50, and quantity 1 gives 9.50. The sum is rounded once
        /// more before it is returned.
        /// </summary>
        private decimal InitLineItemsWhenPricingComesFmDBOrPOS_OrderChargesWithOwnPricing(ArrayList lineItems, decimal startingAmountForRates)
        {
            decimal decAmountAdded = 0;

            for (int x = 0; x < lineItems.Count; x++)
            {
                PricingLineItem pli = (PricingLineItem)lineItems[x];
                if (pli.priceableItemId == null || pli.priceableItemId.Length <= 0)
                {
                    if (pli.soleType == eValueType.RATE)
                    {
                        // If a charge has a rate, calculate a price directly to avoid rounding errors.
                        pli.solePrice = startingAmountForRates * pli.soleRate;
                    }

                    // Rounding fractional money away.
                    pli.solePrice = decimal.Round(pli.solePrice, this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);
                    pli.amount = pli.solePrice * pli.quantity;

                    decAmountAdded += pli.amount;
                }
            }
            return decimal.Round(decAmountAdded, this.PricingDataObj.DecimalPlaces, MidpointRounding.AwayFromZero);
        }

        /// <summary>
        /// Computes each candidate tax's amount on top of pre-tax amounts in two passes: first on
        /// items, then tax on other taxes, with rounding at the end of the second pass.
        /// </summary>
        private void CalculateTaxesWhenExcluded()
        {
            // This is the normal case.

            // Calculate how much each tax costs
            for (int x = 0; x < m_PossibleTaxes.Length; x++)
            {
                // Zero-rate taxes are skipped in both passes and keep their initial amount.
                if (m_PossibleTaxes[x].rate != 0)
                {
                    if (PricingDataObj.TaxEverything)
                    {
                        // With TaxEverything each tax is the net amount times its rate, so 0.08 on
                        // 100.00 gives 8.00.
                        m_PossibleTaxes[x].amount = m_nNetAmount * m_PossibleTaxes[x].rate;
                    }
                    else
                    {
                        // Have to loop through all priceable item ids which are taxed by this tax.
                        for (int y = 0; y < m_PossibleTaxes[x].priceableItemsIdsTaxed.Length; y++)
                        {
                            //  Find the priceable item name
                            string priceableItemId = (string)m_PossibleTaxes[x].priceableItemsIdsTaxed[y];

                            // Find the band pricing object that tracked this priceable items quantity.
                            if (m_Bands.Contains(priceableItemId) && ((BandPricing)m_Bands[priceableItemId]).amountAcrossThingsUsingThisItem > 0)
                            {
                                // Otherwise each listed priceable item id adds amount times rate,
                                // using the band's total when that id is a band with a positive
                                // amount, or else the first positive fee with that id.
                                decimal thisTax = ((BandPricing)m_Bands[priceableItemId]).amountAcrossThingsUsingThisItem * m_PossibleTaxes[x].rate;
                                m_PossibleTaxes[x].amount += thisTax;
                            }
                            else
                            {
                                // Or else its a fee that we need to tax.
                                foreach (PricingLineItem fee in m_Fees)
                                {
                                    if (fee.id == priceableItemId && fee.amount > 0)
                                    {
                                        decimal thisTax = (fee.amount) * m_PossibleTaxes[x].rate;
                                        m_PossibleTaxes[x].amount += thisTax;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }
            }

            // Taxes on taxes should be taxed after all the taxes have been calculated and before the rounding.
            //for all the taxes.
            for (int x = 0; x < m_PossibleTaxes.Length; x++)
            {
                // Second pass: a tax that covers other taxes adds their amounts times its rate.
                // Taxes are visited in list order, so a covered tax earlier in the list has
                // already been rounded and had its own tax-on-tax added when it is read here,
                // while one later in the list is read before that.
                if (m_PossibleTaxes[x].rate != 0) //nowhere else is this case handled...So we have to do it here again
                {
                    for (int y = 0; y < m_PossibleTaxes[x].taxIdsTaxed.Length; y++)
                    {
                        // find this particular tax.
                        foreach (TaxItem tis in m_PossibleTaxes)
                        {
                            if (tis.id == m_PossibleTaxes[x].taxIdsTaxed[y])//found that tax
                            {
                                // A 0.10 tax on 100.00 of items (10.00) that also covers a 5.00
                                // tax becomes 10.50 before rounding.
                                decimal thisTax = tis.amount * m_PossibleTaxes[x].rate;
                                m_PossibleTaxes[x].amount += thisTax;
                            }
                        }
                    }//end of individual taxes loop for each tax
                    //now apply rounding to the tax amount.
                    //store for later display purposes
                    m_PossibleTaxes[x].amountBeforeRounding = m_PossibleTaxes[x].amount;
                    // The unrounded value is kept in amountBeforeRounding, which the test in
                    // InitLineItemsWhenPricingComesFmDBOrPOS uses to keep taxes that round to
                    // zero.
                    m_PossibleTaxes[x].amount = Round(m_PossibleTaxes[x].amount, m_PossibleTaxes[x].eRoundRule);
                }
            }//end of all taxes loop

        }//CalculateTaxesWhenExcluded()


        /// <summary>
        /// This is the inclusive case..it's more complicated.
        /// </summary>
        private void CalculateTaxesWhenIncluded()
        {

            // With TaxEverything the tax inside the amount due is found by dividing by one plus
            // the sum of the non-zero rates: 110.00 with a single 0.10 rate gives 100.00 before
            // tax and 10.00 tax.
            if (PricingDataObj.TaxEverything)
            {
                decimal nTotalRate = 0;
                for (int x = 0; x < m_PossibleTaxes.Length; x++)
                {
                    if (m_PossibleTaxes[x].rate != 0)
                    {
                        nTotalRate += m_PossibleTaxes[x].rate;
                    }
                }

                // The prefix ++ adds the 1 for the pre-tax portion before the division.
                decimal amountAccountedFor = m_nAmountDue / (++nTotalRate);
                for (int x = 0; x < m_PossibleTaxes.Length; x++)
                {
                    if (m_PossibleTaxes[x].rate > 0)
                    {
                        m_PossibleTaxes[x].amount = amountAccountedFor * m_PossibleTaxes[x].rate;
                        //store for later display purposes
                        m_PossibleTaxes[x].amountBeforeRounding = m_PossibleTaxes[x].amount;
                        m_PossibleTaxes[x].amount = Round(m_PossibleTaxes[x].amount, m_PossibleTaxes[x].eRoundRule);
                    }
                }
            }
            else
            {

                // Without TaxEverything, fees and bands are handled one at a time: the rates of
                // every tax listing the item are summed, the pre-tax portion is its amount over
                // one plus that sum, and each listing tax adds its rate times the portion, rounded
                // per item. Two 0.05 taxes on a 110.00 fee give 100.00 and 5.00 each.
                foreach (object objFees in m_Fees)
                {
                    decimal nTotalPriceableItemRate = 0;
                    decimal nCurrentRate;
                    PricingLineItem pli = (PricingLineItem)objFees;

                    // 1st pass computes the total rate of taxes.
                    for (int x = 0; x < m_PossibleTaxes.Length; x++)
                    {
                        if (m_PossibleTaxes[x].rate > 0)
                        {
                            for (int y = 0; y < m_PossibleTaxes[x].priceableItemsIdsTaxed.Length; y++)
                            {
                                if (m_PossibleTaxes[x].priceableItemsIdsTaxed[y] == pli.id)
                                {
                                    nTotalPriceableItemRate += m_PossibleTaxes[x].rate;
                                }
                            }
                        }
                    }

                    decimal amountAccountedFor = pli.amount / (++nTotalPriceableItemRate);
                    for (int x = 0; x < m_PossibleTaxes.Length; x++)
                    {
                        if (m_PossibleTaxes[x].rate > 0)
                        {
                            for (int y = 0; y < m_PossibleTaxes[x].priceableItemsIdsTaxed.Length; y++)
                            {
                                // Calculate taxes for all the priceable items that match
                                if (m_PossibleTaxes[x].priceableItemsIdsTaxed[y] == pli.id)
                                {
                                    // This taxes portion of the unit price.
                                    nCurrentRate = amountAccountedFor * m_PossibleTaxes[x].rate;

                                    // amountBeforeRounding adds the unrounded shares while amount
                                    // adds the rounded ones, so the two can differ by the rounding
                                    // of several items.
                                    m_PossibleTaxes[x].amountBeforeRounding += nCurrentRate;
                                    nCurrentRate = Round(nCurrentRate, m_PossibleTaxes[x].eRoundRule);
                                    m_PossibleTaxes[x].amount += nCurrentRate;
                                }
                            }
                        }
                    }
                }

                // Bands use amountAcrossThingsUsingThisItem, the total priced over every line
                // sharing that priceable item id.
                foreach (DictionaryEntry de in m_Bands)
                {
                    decimal nTotalPriceableItemRate = 0;
                    decimal nCurrentRate;

                    // 1st pass computes the total rate of taxes.
                    for (int x = 0; x < m_PossibleTaxes.Length; x++)
                    {
                        if (m_PossibleTaxes[x].rate > 0)
                        {
                            for (int y = 0; y < m_PossibleTaxes[x].priceableItemsIdsTaxed.Length; y++)
                            {
                                if (m_PossibleTaxes[x].priceableItemsIdsTaxed[y] == ((BandPricing)de.Value).priceableItemId)
                                {
                                    nTotalPriceableItemRate += m_PossibleTaxes[x].rate;
                                }
                            }
                        }
                    }

                    decimal amountAccountedFor = ((BandPricing)de.Value).amountAcrossThingsUsingThisItem / (++nTotalPriceableItemRate);
                    for (int x = 0; x < m_PossibleTaxes.Length; x++)
                    {
                        if (m_PossibleTaxes[x].rate > 0)
                        {
                            for (int y = 0; y < m_PossibleTaxes[x].priceableItemsIdsTaxed.Length; y++)
                            {
                                // Calculate taxes for all the priceable items that match
                                if (m_PossibleTaxes[x].priceableItemsIdsTaxed[y] == ((BandPricing)de.Value).priceableItemId)
                                {
                                    // This taxes portion of the unit price.
                                    nCurrentRate = amountAccountedFor * m_PossibleTaxes[x].rate;

                                    m_PossibleTaxes[x].amountBeforeRounding += nCurrentRate;
                                    nCurrentRate = Round(nCurrentRate, m_PossibleTaxes[x].eRoundRule);
                                    m_PossibleTaxes[x].amount += nCurrentRate;
                                }
                            }
                        }
                    }
                }
            }
        }



        /// <summary>
        /// Rounds d to DecimalPlaces by one of the rounding rules. ROUND_OFF_UP_ON_5_EVEN uses
        /// Math.Round, which rounds ties to even, so 2.345 to two places gives 2.34.
        /// </summary>
        private decimal Round(decimal d, eRoundRuleType eRoundRule)
        {
            decimal decFinalAmount;

            int nDecimalPlaces = this.PricingDataObj.DecimalPlaces;

            if (eRoundRule == eRoundRuleType.ROUND_OFF_UP_ON_5_EVEN)
            {
                decFinalAmount = Math.Round(d, nDecimalPlaces);
                return decFinalAmount;
            }

            // The other rules split d into its whole part and fraction, so 2.345 gives 2 and
            // 0.345.
            decimal decWholeNumber = Decimal.Truncate(d);
            decimal decFraction = d - decWholeNumber;

            decimal decRemainder = decFraction;
            //here we factor in the number of decimal places that are 'insignificant' for the
            //purposes of the application


            // bump up to character scale of 1
            decimal decMultiplier = 1;
            // Shifts the fraction left by DecimalPlaces while building the size of one step at
            // that precision: with two places 0.345 becomes 34.5 and decMultiplier 0.01.
            for (int i = 0; i < nDecimalPlaces; i++)
            {
                decRemainder *= 10;
                decMultiplier /= 10;
            }

            decimal decFractionalSignificantTruncated = decRemainder;
            // The kept digits, shifted back: 34 becomes 0.34.
            decFractionalSignificantTruncated = Decimal.Truncate(decFractionalSignificantTruncated);
            for (int i = 0; i < nDecimalPlaces; i++)
            {
                decFractionalSignificantTruncated /= 10;
            }

            // The dropped part is what lies beyond the kept digits: 34.5 - 34 = 0.5.
            decimal decTruncatedAtDecimalPlaces = Decimal.Truncate(decRemainder);

            // this is our remainder; i.e. whats left over after we
            //truncate the decimals that don't matter to us.
            decimal decActualRemainder = decRemainder - decTruncatedAtDecimalPlaces;


            switch (eRoundRule)
            {
                case eRoundRuleType.ROUND_UP:
                    {
                        // ROUND_UP adds one step for any positive dropped part, so 2.341 gives
                        // 2.35 while 2.340 stays 2.34.
                        if (decActualRemainder > 0)
                        {
                            // Just bump up to the next whole number.
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated + decMultiplier;
                        }
                        else
                        {
                            // Take amount already figured up to this point.
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated;
                        }
                    }
                    break;
                // round normally
                case eRoundRuleType.ROUND_OFF_UP_ON_5:
                    {
                        // ROUND_OFF_UP_ON_5 adds a step when the dropped part is 0.5 or more, so
                        // 2.345 gives 2.35 and 2.344 gives 2.34.
                        if (decActualRemainder >= new decimal(0.5))
                        {
                            // Just bump up to the next whole number.
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated + decMultiplier;
                        }
                        else
                        {
                            // Take amount already figured up to this point.
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated;
                        }
                    }
                    break;
                case eRoundRuleType.ROUND_OFF_UP_ON_5_ODD:
                // ROUND_OFF_UP_ON_5_ODD and any other rule add a step above 0.5 and none below; an
                // exact 0.5 is settled by the parity of the kept digits, and for 2.345 the kept 34
                // is even, so the result is 2.35.
                default:
                    {
                        if (decActualRemainder > new decimal(0.5))
                        {
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated + decMultiplier;
                        }
                        else if (decActualRemainder < new decimal(0.5))
                        {
                            decFinalAmount = decWholeNumber + decFractionalSignificantTruncated;
                        }
                        else // decActualRemainder = 0.5
                        {
                            if ((decTruncatedAtDecimalPlaces % 2) == 0)
                            {
                                decFinalAmount = decWholeNumber + decFractionalSignificantTruncated + decMultiplier;
                            }
                            else // is odd
                            {
                                decFinalAmount = decWholeNumber + decFractionalSignificantTruncated;
                            }
                        }
                    }
                    break;
            }//end of switch

            return decFinalAmount;
        }//end of Round()


        /// <summary>
        /// Copies one tax line's fields; callers have already checked the index.
        /// </summary>
        void GetLineItem(PricingLineItem[] items, int nIndex, out string sItemId, out string sName, out string sUPC,
                                                    out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out eLineItemSubType subtype)
        {
            sItemId = items[nIndex].id;
            sName = items[nIndex].name;
            sUPC = items[nIndex].UPC;
            quantity = items[nIndex].quantity;
            solePrice = items[nIndex].solePrice;
            bandPrice = items[nIndex].bandPrice;
            amount = items[nIndex].amount;
            subtype = items[nIndex].subtype;
        }

        /// <summary>
        /// Copies one line's fields; the casts need every entry to be a PricingLineItem.
        /// </summary>
        void GetLineItem(ArrayList items, int nIndex,
                                                        out string sItemId, out string sName, out string sUPC, out int quantity, out decimal solePrice, out decimal bandPrice, out decimal amount, out eLineItemSubType subtype)
        {

            sItemId = ((PricingLineItem)items[nIndex]).id;
            sName = ((PricingLineItem)items[nIndex]).name;
            sUPC = ((PricingLineItem)items[nIndex]).UPC;
            quantity = ((PricingLineItem)items[nIndex]).quantity;
            solePrice = ((PricingLineItem)items[nIndex]).solePrice;
            bandPrice = ((PricingLineItem)items[nIndex]).bandPrice;
            amount = ((PricingLineItem)items[nIndex]).amount;
            subtype = ((PricingLineItem)items[nIndex]).subtype;
        }

        /// <summary>
        /// Builds a new list that keeps the first of each group of equal items; IndexOf compares
        /// with Equals against items already kept, so duplicates need not be adjacent.
        /// </summary>
        private void EliminateDuplicates(ref ArrayList arrLineItems)
        {
            if (arrLineItems.Count == 0)
            {
                return;
            }

            ArrayList arrEliminatedDuplicates = new System.Collections.ArrayList();

            for (int x = 0; x < arrLineItems.Count; x++)
            {
                int nIndex;

                if ((nIndex = arrEliminatedDuplicates.IndexOf(arrLineItems[x])) >= 0)
                {
                    // This somewhat kludgy code is to handle discounts and exemptions.
                    if (m_Bands.Count > 0 && ((PricingLineItem)arrLineItems[x]).priceableItemId != null &&
                        ((PricingLineItem)arrLineItems[x]).priceableItemId.Length > 0 &&
                        m_Bands.ContainsKey(((PricingLineItem)arrLineItems[x]).priceableItemId))
                    {
                        ((BandPricing)m_Bands[((PricingLineItem)arrLineItems[x]).priceableItemId]).numLineItemsUsingThisItem--;
                        ((PricingLineItem)arrEliminatedDuplicates[nIndex]).quantity += ((PricingLineItem)arrLineItems[x]).quantity;
                        // A dropped duplicate is folded into the kept item only when its priceable
                        // item id is a band key: its quantity, usage infos, bundle group ids and
                        // bundle accessors move across and the band's line count drops by one, so
                        // FillInRemainingBandData splits the band price over the remaining lines
                        // only. Amounts are not merged; band pricing sets them later.
                        foreach (UsageInfo ui in ((PricingLineItem)arrLineItems[x]).arrUsageInfo)
                            ((PricingLineItem)arrEliminatedDuplicates[nIndex]).arrUsageInfo.Add(ui);

                        // Merging BundleGroupIds. For bundle support.
                        foreach (object spli in ((PricingLineItem)arrLineItems[x]).arrBundleGroupIds)
                            ((PricingLineItem)arrEliminatedDuplicates[nIndex]).arrBundleGroupIds.Add(spli);

                        foreach (object spli in ((PricingLineItem)arrLineItems[x]).arrBundleObjAccessor)
                            ((PricingLineItem)arrEliminatedDuplicates[nIndex]).arrBundleObjAccessor.Add(spli);
                    }
                }
                else
                {
                    arrEliminatedDuplicates.Add(arrLineItems[x]);
                }
            }

            // The caller's reference is replaced with the new list, which is why it is passed by
            // ref.
            arrLineItems = arrEliminatedDuplicates;
        }

        /// <summary>
        /// Only the promotion charge type becomes an order-level promotion; every other type is
        /// treated as an order charge.
        /// </summary>
        private eLineType ConvertChargeType(OrderPricingChargeType chargeType)
        {
            if (chargeType == OrderPricingChargeType.ORDER_PRICING_CHARGE_TYPE_PROMOTION)
            {
                return eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION;
            }
            return eLineType.LINE_ITEM_CHARGE;
        }

        /// <summary>
        /// Same mapping for product-level charges: promotion becomes the promotion subtype and
        /// every other type the charge subtype.
        /// </summary>
        private eLineItemSubType ConvertChargeToSubType(OrderPricingChargeType chargeType)
        {
            if (chargeType == OrderPricingChargeType.ORDER_PRICING_CHARGE_TYPE_PROMOTION)
            {
                return eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROMOTION;
            }
            return eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CHARGE;
        }

#endregion init functions

        #region internal private helper here

        /// <summary>
        /// Fetches PricingData.GetSingleton once per calculator and reuses it; every price, tax and
        /// fee lookup and the forwarded options go through this object.
        /// </summary>
        IPricingData PricingDataObj
        {
            get
            {
                if (m_PricingData == null)
                {
                    m_PricingData = PricingData.GetSingleton();
                }
                return m_PricingData;
            }
        }

        /// <summary>
        /// Fixed English names for the three total rows; called from the constructor and from each
        /// Refresh.
        /// </summary>
        private void InitTranslations()
        {
            this.m_sNetAmount = "Net Amount";
            this.m_sTotalTaxes = "Total Taxes";
            this.m_sAmountDue = "Amount Due";
		}//InitTranslations()


        /// <summary>
        /// Reads what was ordered and either prices it through the RetailerPOS service or prepares
        /// line items, band records and product charges for local pricing.
        /// </summary>
        private void InitOrderInfoWhenPricesComeFmDBOrPOS()
        {
            // These calls may re-refresh our priceable data from the last time they were called.
            m_Bands.Clear();
            // Bands and the usage map are rebuilt from this order; band quantities are accumulated
            // with +=, so stale entries would inflate quantity-based prices.
            m_ProdUniqueIdToUsageInfoMap.Clear();

            int nNumProducts = m_pOrderPricingAccessor.NumUniqueProducts;
            int nNumCharges = m_pOrderPricingAccessor.NumUniqueCharges;
            int nNumVirtualCreatives = m_pOrderPricingAccessor.NumUniqueVirtualCreatives;

            // Allocate the space for the number of products and charges we expect.
            this.m_Products = new ArrayList(nNumProducts + nNumVirtualCreatives);


            // Fresh lists for this build; m_Products holds both ordinary products and virtual
            // creatives.
            this.m_ProductCharges = new ArrayList();
            this.m_Charges = new ArrayList();
            this.m_OrderLevelPromotions = new ArrayList();

            // A non-null RetailerPOS sends the basket to the service and takes its totals, fees,
            // taxes and prices as returned; otherwise the order is prepared for local band
            // pricing.
            if (RetailerPOS != null)
            {
                // Use RetailerPOS calls if property is filled in.
                try
                {
                    this.m_nTotalTaxes = 0;
                    this.m_nAmountDue = 0;
                    this.m_Fees = new System.Collections.ArrayList();
                    this.m_Taxes = new PricingLineItem[0];

                    // Sized for every product, creative and charge, though only those with a
                    // priceable item id get an entry; the filled part is copied out before the
                    // call.
                    BasketItem[] Items = new BasketItem[nNumProducts + nNumVirtualCreatives + nNumCharges];

                    // Grab data about prices!
                    int nBasketItemIndex = 0;

                    PricingLineItem[] plis = new PricingLineItem[nNumProducts];
                    for (int x = 0; x < nNumProducts; x++)
                    {
                        string sPrintModelName = null;
                        string sPaper = null;
                        string sOverriddenPrice = null;
                        int nBundleGroupId = 0;
                        object oUniqueIds = null;
                        object oUsageData = null;

                        plis[x] = new PricingLineItem();



                        // Quantity is the return value; the other product details arrive through
                        // out arguments.
                        plis[x].quantity = m_pOrderPricingAccessor.GetProductInfo(x, out plis[x].id, out plis[x].dest, out sPrintModelName,
                                                                            out sPaper, out sOverriddenPrice, out nBundleGroupId,
                                                                            out oUniqueIds, out oUsageData, out plis[x].serviceLevel);
                        PricingDataObj.GetDataAndPriceableItemForProd(plis[x].id, plis[x].dest,
                                                                sPrintModelName, sPaper, out plis[x].name, out plis[x].priceableItemId, out plis[x].sortValue);
                        // Products without a priceable item id get no basket entry.
                        if (plis[x].priceableItemId != null && plis[x].priceableItemId.Length > 0)
                        {
                            // A bundle group id of -1 means no bundle; otherwise the group id and
                            // the order's bundle object are recorded on the line.
                            if (nBundleGroupId != -1)
                            {
                                plis[x].arrBundleGroupIds.Add(nBundleGroupId);

                                plis[x].arrBundleObjAccessor.Add((IBundleOrderedInfo)(m_pOrderPricingAccessor.GetBundleObj(x)));
                            }

                            plis[x].UPC = PricingDataObj.GetUPC(plis[x].priceableItemId);

                            // Set these fields so we can cast go
                            plis[x].type = eLineType.LINE_ITEM_PRODUCT;
                            plis[x].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER;
                            plis[x].bIsForACreative = false;

                            int[] arrUniqueIds = (int[])oUniqueIds;
                            int[] arrUsageData = (int[])oUsageData;

                            // One usage info per unique id is built only when both arrays are
                            // present and non-empty; pairs are read by index, so the usage data
                            // array must be at least as long as the id array.
                            if (arrUniqueIds == null || arrUniqueIds.Length == 0 || arrUsageData == null || arrUsageData.Length == 0)
                            {
                                plis[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
                            }
                            else
                            {
                                plis[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                                for (int y = 0; y < arrUniqueIds.Length; y++)
                                {
                                    UsageInfo ui = new UsageInfo(arrUniqueIds[y], arrUsageData[y]);

                                    plis[x].arrUsageInfo.Add(ui);
                                }
                            }

                            plis[x].bandPrice = 0;

                            // Each basket entry carries only UPC and quantity, which is all the
                            // price matching below can use.
                            Items[nBasketItemIndex] = new BasketItem(plis[x].UPC, plis[x].quantity);
                            nBasketItemIndex++;


                        }
                    }

                    //part of fix for pricing virtual creatives; we're leaving the quantity & upc consraint for the reason that we want to make sure
                    //we're (almost) guaranteed to match one
                    PricingLineItem[] gravelItemsThatNeedtoBeFilledIn = new PricingLineItem[nNumVirtualCreatives];

                    //loop over list of creatives and build up BasketItems to be passed to RetPOS (we're otherwise using same method as done for products)
                    for (int x = 0; x < nNumVirtualCreatives; x++)
                    {
                        string sPaper = null;
                        object oUniqueIds = null;
                        object oUsageData = null;

                        gravelItemsThatNeedtoBeFilledIn[x] = new PricingLineItem();

                        // The read/write accessor supplies usage data for creatives; with
                        // read-only access a creative gets no usage infos.
                        if (m_pOrderPricingRWAccessor != null)
                        {
                            gravelItemsThatNeedtoBeFilledIn[x].quantity = m_pOrderPricingRWAccessor.GetVirtualCreativeInfo(x, out gravelItemsThatNeedtoBeFilledIn[x].id,
                                out sPaper, out oUniqueIds, out oUsageData);
                        }
                        else
                        {
                            gravelItemsThatNeedtoBeFilledIn[x].quantity = m_pOrderPricingAccessor.GetVirtualCreativeInfo(x, out gravelItemsThatNeedtoBeFilledIn[x].id,
                                out sPaper);
                        }

                        PricingDataObj.GetDataAndPriceableItemForProd(gravelItemsThatNeedtoBeFilledIn[x].id, null, null, sPaper, out gravelItemsThatNeedtoBeFilledIn[x].name,
                            out gravelItemsThatNeedtoBeFilledIn[x].priceableItemId, out gravelItemsThatNeedtoBeFilledIn[x].sortValue);
                        //don't try to go further if its a service level only type thing
                        // (such as reimmaging a digital order)
                        if (gravelItemsThatNeedtoBeFilledIn[x].priceableItemId != null && gravelItemsThatNeedtoBeFilledIn[x].priceableItemId.Length > 0)
                        {
                            gravelItemsThatNeedtoBeFilledIn[x].UPC = PricingDataObj.GetUPC(gravelItemsThatNeedtoBeFilledIn[x].priceableItemId);

                            // Set these fields so we can cast go
                            gravelItemsThatNeedtoBeFilledIn[x].type = eLineType.LINE_ITEM_PRODUCT;
                            // Creatives are product lines with the creative subtype and no
                            // destination.
                            gravelItemsThatNeedtoBeFilledIn[x].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CREATIVE;
                            gravelItemsThatNeedtoBeFilledIn[x].dest = null;
                            gravelItemsThatNeedtoBeFilledIn[x].bIsForACreative = true;

                            int[] arrUniqueIds = (int[])oUniqueIds;
                            int[] arrUsageData = (int[])oUsageData;

                            if (arrUniqueIds == null || arrUniqueIds.Length == 0 || arrUsageData == null || arrUsageData.Length == 0)
                            {
                                gravelItemsThatNeedtoBeFilledIn[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
                            }
                            else
                            {
                                gravelItemsThatNeedtoBeFilledIn[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                                for (int y = 0; y < arrUniqueIds.Length; y++)
                                {
                                    UsageInfo ui = new UsageInfo(arrUniqueIds[y], arrUsageData[y]);

                                    gravelItemsThatNeedtoBeFilledIn[x].arrUsageInfo.Add(ui);
                                }
                            }



                            gravelItemsThatNeedtoBeFilledIn[x].bandPrice = 0;

                            Items[nBasketItemIndex] = new BasketItem(gravelItemsThatNeedtoBeFilledIn[x].UPC, gravelItemsThatNeedtoBeFilledIn[x].quantity);
                            nBasketItemIndex++;

                        }
                    }


                    PricingLineItem[] chargeLineItems = new PricingLineItem[nNumCharges];
                    for (int x = 0; x < nNumCharges; x++)
                    {
                        string sSrvc = null;
                        string sFinDest = null;
                        object oUniqueIds = null;
                        object oUsageData = null;

                        chargeLineItems[x] = new PricingLineItem();

                        // The same read/write versus read-only choice applies to charges.
                        if (m_pOrderPricingRWAccessor != null)
                        {
                            chargeLineItems[x].quantity = m_pOrderPricingRWAccessor.GetChargeInfo(x, out chargeLineItems[x].id, out chargeLineItems[x].dest, out sSrvc, out sFinDest,
                                out oUniqueIds, out oUsageData);
                        }
                        else
                        {
                            chargeLineItems[x].quantity = m_pOrderPricingAccessor.GetChargeInfo(x, out chargeLineItems[x].id, out chargeLineItems[x].dest, out sSrvc, out sFinDest);
                        }







                        // Charges are looked up in the pricing data by id, destination and service
                        // string.
                        PricingDataObj.GetDataAndPriceableItemForCharge(chargeLineItems[x].id, chargeLineItems[x].dest,
                                                                sSrvc, out chargeLineItems[x].name,
                                                                out chargeLineItems[x].priceableItemId, out chargeLineItems[x].sortValue);

                        // If there's no priceable item, don't need to create a basket item.
                        if (chargeLineItems[x].priceableItemId != null && chargeLineItems[x].priceableItemId.Length > 0)
                        {
                            chargeLineItems[x].UPC = PricingDataObj.GetUPC(chargeLineItems[x].priceableItemId);

                            // Set these fields so we can cast go
                            chargeLineItems[x].type = eLineType.LINE_ITEM_CHARGE;
                            chargeLineItems[x].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

                            int[] arrUniqueIds = (int[])oUniqueIds;
                            int[] arrUsageData = (int[])oUsageData;

                            if (arrUniqueIds == null || arrUniqueIds.Length == 0 ||
                                arrUsageData == null || arrUsageData.Length == 0)
                            {
                                chargeLineItems[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
                            }
                            else
                            {
                                chargeLineItems[x].arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                                for (int y = 0; y < arrUniqueIds.Length; y++)
                                {
                                    UsageInfo ui = new UsageInfo(arrUniqueIds[y],
                                        arrUsageData[y]);

                                    chargeLineItems[x].arrUsageInfo.Add(ui);
                                }
                            }
                            chargeLineItems[x].bandPrice = 0;

                            Items[nBasketItemIndex] = new BasketItem(chargeLineItems[x].UPC, chargeLineItems[x].quantity);
                            nBasketItemIndex++;
                        }
                    }


                    // You might have selected a type of item that has no substance (such as promise date where everything turns out to be before today),
                    // but you will still have an empty cart!
                    if (nBasketItemIndex > 0)
                    {
                        // Only the filled part of Items is sent; with nothing priceable the
                        // service is not called and the tax list is set empty.
                        BasketItem[] items = new BasketItem[nBasketItemIndex];
                        for (int x = 0; x < nBasketItemIndex; x++)
                        {
                            items[x] = new BasketItem(Items[x].UPC, Items[x].Quantity);
                        }

                        System.Collections.ArrayList arrFees, arrTaxes, arrItems;
                        int nNetCost, nTaxTotal, nDue, nNumDecimalPlaces;

                        // The service returns integer amounts plus its own decimal place count,
                        // and every integer is converted back with that count rather than with
                        // DecimalPlaces.
                        if (RetailerPOS.PriceShoppingCart(out arrFees, out arrTaxes, out arrItems, out nNetCost, out nTaxTotal, out nDue, out nNumDecimalPlaces, items))
                        {
                            //need to restore decimal places as otherwise we get inflated serverside prices
                            //assume that the decimalplaces are robust enough to identify with all needs of our typical retailers!
                            m_nNetAmount = PricingData.RestoreDecimalPoint(System.Convert.ToDecimal(nNetCost), nNumDecimalPlaces);
                            m_nTotalTaxes = PricingData.RestoreDecimalPoint(System.Convert.ToDecimal(nTaxTotal), nNumDecimalPlaces);
                            m_nAmountDue = PricingData.RestoreDecimalPoint(System.Convert.ToDecimal(nDue), nNumDecimalPlaces);


                            // Initialize fees.
                            // We can't get back just UPCs from the RetailerPOS, need something more.
                            try
                            {
                                PricingLineItem[] plisFees = new PricingLineItem[arrFees.Count];
                                int nIndex = 0;
                                // Fees are taken as the service describes them, each with quantity
                                // 1; any error is logged and rethrown wrapped.
                                foreach (AppliedFees aFees in arrFees)
                                {
                                    plisFees[nIndex] = new PricingLineItem();
                                    plisFees[nIndex].type = eLineType.LINE_ITEM_FEE;
                                    plisFees[nIndex].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;
                                    plisFees[nIndex].bandPrice = 0;
                                    plisFees[nIndex].name = aFees.Description;
                                    plisFees[nIndex].amount = PricingData.RestoreDecimalPoint(System.Convert.ToDecimal(aFees.Amount), nNumDecimalPlaces);
                                    plisFees[nIndex].UPC = aFees.UPC;
                                    plisFees[nIndex].quantity = 1;
                                    this.m_Fees.Add(plisFees[nIndex]);
                                    nIndex++;
                                }
                            }
                            catch (Exception ex)
                            {
                                string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error with fees from RetailerPOS.";
                                this.m_Log.LogErr(sErr);
                                throw new Exception(sErr, ex);
                            }


                            // Initialize taxes.
                            try
                            {
                                // m_Taxes is replaced by the service's taxes, one line each with
                                // quantity 1.
                                this.m_Taxes = new PricingLineItem[arrTaxes.Count];
                                int nIndex = 0;
                                foreach (AppliedTaxes aTaxes in arrTaxes)
                                {
                                    m_Taxes[nIndex] = new PricingLineItem();
                                    m_Taxes[nIndex].type = eLineType.LINE_ITEM_TAX;
                                    m_Taxes[nIndex].subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;
                                    m_Taxes[nIndex].name = aTaxes.Description;
                                    m_Taxes[nIndex].amount = PricingData.RestoreDecimalPoint(System.Convert.ToDecimal(aTaxes.Amount), nNumDecimalPlaces);
                                    m_Taxes[nIndex].quantity = 1;
                                    nIndex++;
                                }
                            }
                            catch (Exception ex)
                            {
                                string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error with taxes from RetailerPOS.";
                                this.m_Log.LogErr(sErr);
                                throw new Exception(sErr, ex);
                            }

                            // Check for right(ish) array length.
                            if (items.Length != arrItems.Count)
                            {
                                // The service must return exactly one priced item per basket
                                // entry; otherwise the build fails.
                                string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error with pricing from RetailerPOS: # of items priced not equal to # of items in basket.";
                                this.m_Log.LogErr(sErr);
                                throw new Exception(sErr);
                            }

                            // Initialize prices.
                            try
                            {
                                // Each returned price goes to the first unpriced item with the
                                // same UPC and quantity, trying products, then creatives, then
                                // charges; the flags stop two prices landing on one item, so two
                                // identical products take the two returned prices in order.
                                bool[] bProductPriced = new bool[nNumProducts];
                                bool[] bCreativePriced = new bool[nNumVirtualCreatives];
                                bool[] bChargePriced = new bool[nNumCharges];
                                foreach (ItemPrices ip in arrItems)
                                {
                                    bool bProdNotCharge = true;
                                    for (int x = 0; x < nNumProducts; x++)
                                    {
                                        // Match to UPC since we want to reduce UPC's to one data entry below.
                                        if (!bProductPriced[x] && ip.UPC == plis[x].UPC && ip.Quantity == plis[x].quantity)
                                        {
                                            // Unit and extended prices are converted with the
                                            // service's decimal place count; only products that
                                            // match a price are added to m_Products.
                                            plis[x].solePrice = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.UnitPrice), nNumDecimalPlaces);
                                            plis[x].amount = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.ExtendedPrice), nNumDecimalPlaces);


                                            bProdNotCharge = false;

                                            this.m_Products.Add(plis[x]);
                                            bProductPriced[x] = true;

                                            break;
                                        }
                                    } //for ( x = 0; x < nNumProducts; x++ )

                                    //use may have ordered a virtual creative; the price will match in every case we've tried to date
                                    // so we won't search for an exact 1 on 1 match by tuple.. simple enough; we'll try the virtual creative set until
                                    // we find a matched quantity and UPC. Stop looking when we find it. 
                                    // Of course we only try to do this when we don't find a price in the product set
                                    if (bProdNotCharge)
                                    {
                                        for (int x = 0; x < nNumVirtualCreatives; x++)
                                        {
                                            // Match to UPC since we want to reduce UPC's to one data entry below.
                                            if (!bCreativePriced[x] && ip.UPC == gravelItemsThatNeedtoBeFilledIn[x].UPC && ip.Quantity == gravelItemsThatNeedtoBeFilledIn[x].quantity)
                                            {
                                                gravelItemsThatNeedtoBeFilledIn[x].solePrice = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.UnitPrice), nNumDecimalPlaces);
                                                gravelItemsThatNeedtoBeFilledIn[x].amount = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.ExtendedPrice), nNumDecimalPlaces);


                                                bProdNotCharge = false;

                                                this.m_Products.Add(gravelItemsThatNeedtoBeFilledIn[x]);
                                                bCreativePriced[x] = true;

                                                break;
                                            }
                                        } //for ( x = 0; x < nNumVirtualCreatives; x++ )
                                    }


                                    // If the price no UPC match within Products is found or filled in, it must be a Charge.
                                    if (bProdNotCharge)
                                    {
                                        for (int x = 0; x < nNumCharges; x++)
                                        {
                                            // Match to UPC since we want to reduce UPC's to one data entry below.
                                            if (!bChargePriced[x] && ip.UPC == chargeLineItems[x].UPC && ip.Quantity == chargeLineItems[x].quantity)
                                            {
                                                chargeLineItems[x].solePrice = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.UnitPrice), nNumDecimalPlaces);
                                                chargeLineItems[x].amount = PricingData.RestoreDecimalPoint(Convert.ToDecimal(ip.ExtendedPrice), nNumDecimalPlaces);

                                                bProdNotCharge = false;

                                                this.m_Charges.Add(chargeLineItems[x]);
                                                bChargePriced[x] = true;
                                                break;
                                            }

                                        }
                                    }
                                    if (bProdNotCharge)
                                    {
                                        // A returned price that matches nothing is logged as a
                                        // warning and dropped.
                                        m_Log.LogWarn("InitOrderInfo: did not find a matching UPC");
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error with products from RetailerPOS.";
                                this.m_Log.LogErr(sErr);
                                throw new Exception(sErr, ex);
                            }

                            // Sort it up.
                            this.SortProductLineItems(ref this.m_Products, false);
                            // Products are sorted without merging duplicates, keeping one line per
                            // returned price; charges get the same two-step sort.
                            if (this.m_Charges.Count > 0)
                            {
                                // deterministic ordering of charges
                                m_Charges.Sort((IComparer)m_Charges[0]);
                                m_Charges.Sort();
                            }
                        }
                        else
                        {
                            // A false return from the service fails the build, with its last error
                            // detail in the message.
                            string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error returned while pricing shopping cart using RetailerPOS:" + RetailerPOS.GetLastErrorDetail();
                            this.m_Log.LogErr(sErr);
                            throw new Exception(sErr);
                        }
                    }
                    else
                    {
                        // With nothing to price, m_Taxes is set empty; fees, total tax and amount
                        // due were already reset above.
                        this.m_Taxes = new PricingLineItem[0];
                    }
                }
                catch (Exception ex)
                {
                    string sErr = "Pricing Calculator:InitOrderInfoWhenPricesComeFmDBOrPOS()error trying to price shopping cart using RetailerPOS.";
                    this.m_Log.LogErr(sErr);
                    // Every failure in the service branch, including inner ones already wrapped,
                    // is logged and wrapped once more.
                    throw new Exception(sErr, ex);
                }
            }//(m_RetailerPOS != null)
            else
            {
                // Use Local DLL calls if property is not filled in.


                // Grab data about what was ordered.
                for (int x = 0; x < nNumProducts; x++)
                {
                    PricingLineItem pli = new PricingLineItem();

                    string sPrintModelName = null;
                    string sPaper = null;
                    string sOverriddenPrice = null;
                    int nBundleGroupId = 0;
                    int nNumProductCharges = 0;
                    object oUniqueIds = null;
                    object oUsageData = null;

                    // This overload also returns how many product-level charges the product has.
                    pli.quantity = m_pOrderPricingAccessor.GetProductInfo(x, out pli.id, out pli.dest, out sPrintModelName,
                        out sPaper, out sOverriddenPrice, out nBundleGroupId,
                        out oUniqueIds, out oUsageData, out pli.serviceLevel, out nNumProductCharges);

                    PricingDataObj.GetDataAndPriceableItemForProd(pli.id, pli.dest,
                        sPrintModelName, sPaper, out pli.name, out pli.priceableItemId, out pli.sortValue);

                    // Products without a priceable item id are skipped together with their
                    // product-level charges.
                    if (pli.priceableItemId != null && pli.priceableItemId.Length > 0)
                    {

                        if (nBundleGroupId != -1)
                        {
                            pli.arrBundleGroupIds.Add(nBundleGroupId);

                            pli.arrBundleObjAccessor.Add((IBundleOrderedInfo)(m_pOrderPricingAccessor.GetBundleObj(x)));
                        }

                        // Set these fields so we can cast go
                        pli.type = eLineType.LINE_ITEM_PRODUCT;
                        pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_PROPER;
                        pli.bIsForACreative = false;

                        int[] arrUniqueIds = (int[])oUniqueIds;
                        int[] arrUsageData = (int[])oUsageData;

                        if (arrUniqueIds == null || arrUsageData == null || arrUniqueIds.Length != arrUsageData.Length)
                        {
                            pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
                        }
                        else
                        {
                            pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                            for (int y = 0; y < arrUniqueIds.Length; y++)
                            {
                                UsageInfo ui = new UsageInfo(arrUniqueIds[y], arrUsageData[y]);

                                pli.arrUsageInfo.Add(ui);
                            }
                        }
                        //
                        // Put it in the LineItem List.
                        //

                        // Add pli to m_Products and assign band.
                        // Always do just one line item for each unique priceable item id.
                        int nIndex = this.m_Products.Add(pli);

                        // Each product gets its own line here; lines sharing a priceable item id
                        // may be merged later by SortProductLineItems. A non-null override string
                        // is converted and passed through RestoreDecimalPoint with DecimalPlaces.
                        bool bprice_is_overrridden_in_db = (sOverriddenPrice != null);

                        decimal decOverriddenPrice = 0;
                        if (bprice_is_overrridden_in_db)
                        {
                            decOverriddenPrice = System.Convert.ToDecimal(sOverriddenPrice);
                            decOverriddenPrice = PricingData.RestoreDecimalPoint
                            (
                                decOverriddenPrice,
                                this.PricingDataObj.DecimalPlaces
                            );
                        }

                        // One band record per priceable item id: the first product creates it with
                        // its quantity and a line count of 1, and later ones add their quantity
                        // and one line, so lines of 3 and 2 give a band quantity of 5 over 2
                        // lines. An override on any of them marks the whole band overridden with
                        // that price.
                        if (!m_Bands.Contains(((PricingLineItem)m_Products[nIndex]).priceableItemId))
                        {
                            // For qty, sole price, band.
                            decimal decSolePrice = new decimal(0);

                            BandPricing bpInit = new BandPricing(
                                    ((PricingLineItem)m_Products[nIndex]).priceableItemId,
                                    ePriceableItemType.PRICEABLE_ITEM_PRODUCT,
                                    ((PricingLineItem)m_Products[nIndex]).quantity,
                                    // number
                                    1,
                                    // sole price set in FillInRemainingBandData()
                                    decSolePrice,
                                    // band price set in FillInRemainingBandData()
                                    decSolePrice,
                                    decOverriddenPrice,
                                    // bPriceIsOverridden
                                    bprice_is_overrridden_in_db,
                                    null
                                    );
                            m_Bands.Add(((PricingLineItem)m_Products[nIndex]).priceableItemId, bpInit);
                        }
                        else
                        {
                            ((BandPricing)m_Bands[((PricingLineItem)m_Products[nIndex]).priceableItemId]).quantity += ((PricingLineItem)m_Products[nIndex]).quantity;
                            ((BandPricing)m_Bands[((PricingLineItem)m_Products[nIndex]).priceableItemId]).numLineItemsUsingThisItem++;

                            if (bprice_is_overrridden_in_db)
                            {
                                ((BandPricing)m_Bands[((PricingLineItem)m_Products[nIndex]).priceableItemId]).bPriceIsOverridden = true;
                                ((BandPricing)m_Bands[((PricingLineItem)m_Products[nIndex]).priceableItemId]).solePrice = decOverriddenPrice;
                            }
                        }


                        // Reads this product's charges into m_ProductCharges, passing the order's
                        // product index x.
                        InitOrderInfoWhenPricesComeFmDB_ProductCharges(x, nNumProductCharges);
                    }
                }


                for (int x = 0; x < nNumVirtualCreatives; x++)
                {
                    PricingLineItem pli = new PricingLineItem();

                    string sPaper = null;
                    object oUniqueIds = null;
                    object oUsageData = null;

                    // Creatives follow the product loop but are never overridden and have no
                    // product-level charges.
                    if (m_pOrderPricingRWAccessor != null)
                    {
                        pli.quantity = m_pOrderPricingRWAccessor.GetVirtualCreativeInfo(x, out pli.id,
                            out sPaper, out oUniqueIds, out oUsageData);
                    }
                    else
                    {
                        pli.quantity = m_pOrderPricingAccessor.GetVirtualCreativeInfo(x, out pli.id,
                            out sPaper);
                    }

                    PricingDataObj.GetDataAndPriceableItemForProd(pli.id, null, null, sPaper, out pli.name,
                        out pli.priceableItemId, out pli.sortValue);

                    // If there's no priceable item that mean this object isn't billed for, so this loop comes up empty.
                    if (pli.priceableItemId != null && pli.priceableItemId.Length > 0)
                    {

                        pli.type = eLineType.LINE_ITEM_PRODUCT;
                        pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_PRODUCT_CREATIVE;
                        pli.dest = null;
                        pli.bIsForACreative = true;

                        int[] arrUniqueIds = (int[])oUniqueIds;
                        int[] arrUsageData = (int[])oUsageData;

                        if (arrUniqueIds == null || arrUniqueIds.Length == 0 || arrUsageData == null || arrUsageData.Length == 0)
                        {
                            pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
                        }
                        else
                        {
                            pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                            for (int y = 0; y < arrUniqueIds.Length; y++)
                            {
                                UsageInfo ui = new UsageInfo(arrUniqueIds[y], arrUsageData[y]);

                                pli.arrUsageInfo.Add(ui);
                            }
                        }

                        int indx = m_Products.Add(pli);

                        // Creatives share band records with products of the same priceable item
                        // id, so their quantities are priced together.
                        if (!m_Bands.Contains(((PricingLineItem)m_Products[indx]).priceableItemId))
                        {
                            BandPricing bpInit = new BandPricing(
                                    ((PricingLineItem)m_Products[indx]).priceableItemId,
                                    ePriceableItemType.PRICEABLE_ITEM_PRODUCT,
                                    ((PricingLineItem)m_Products[indx]).quantity,
                                    // number
                                    1,
                                    // sole price set in FillInRemainingBandData()
                                    new decimal(0),
                                    // band price set in FillInRemainingBandData()
                                    new decimal(0),
                                    new decimal(0),
                                    // bPriceIsOverridden is false here
                                    false,
                                    null);

                            m_Bands.Add(((PricingLineItem)m_Products[indx]).priceableItemId, bpInit);
                        }
                        else
                        {
                            ((BandPricing)m_Bands[((PricingLineItem)m_Products[indx]).priceableItemId]).quantity +=
                                ((PricingLineItem)m_Products[indx]).quantity;
                            ((BandPricing)m_Bands[((PricingLineItem)m_Products[indx]).priceableItemId]).numLineItemsUsingThisItem++;
                        }
                    }

                }

                // Sorting with duplicate merging runs before product charges are merged in, so
                // each remaining product line is followed by its charges.
                SortProductLineItems(ref m_Products, true);

                //now merge the prod-charges into the product items; we do this after the sort so that we don't have 
                // to mess with bounds checking within the while loop
                InitOrderInfoWhenPricesComeFmDB_MergeProductCharges();

                //now, if any charges were returned, make sure to add them...
                for (int x = 0; x < nNumCharges; x++)
                {
                    OrderPricingChargeType orderPricingChargeType =
                        OrderPricingChargeType.ORDER_PRICING_CHARGE_TYPE_SYSTEM_SERVICE;

                    PricingLineItem pli = new PricingLineItem();

                    // A product index of -1 asks for order-level charge info.
                    bool bvalid_itemtype = InitOrderInfoWhenPricesComeFmDB_GetChargeInfo(-1, x, pli,
                        out orderPricingChargeType);

                    if (bvalid_itemtype)
                    {

                        // The charge type decides whether the line becomes an order charge or an
                        // order-level promotion.
                        pli.type = ConvertChargeType(orderPricingChargeType);
                        pli.subtype = eLineItemSubType.LINE_ITEM_SUBTYPE_UNDEFINED;

                        //this next condition is important for figuring out what to do with splitting cards
                        if (pli.type == eLineType.LINE_ITEM_ORDER_LEVEL_PROMOTION)
                        {
                            m_OrderLevelPromotions.Add(pli);
                        }
                        else
                        {
                            m_Charges.Add(pli);
                        }
                    }
                }

                // Charges and order-level promotions are each sorted with the first element's
                // comparer, merged by EliminateDuplicates, then sorted by their natural order, as
                // SortProductLineItems does for products.
                if (m_Charges.Count > 0)
                {
                    // deterministic ordering of charges
                    m_Charges.Sort((IComparer)m_Charges[0]); //bef merging
                    EliminateDuplicates(ref m_Charges);
                    m_Charges.Sort();
                }

                if (m_OrderLevelPromotions.Count > 0)
                {
                    // deterministic ordering of promotions
                    m_OrderLevelPromotions.Sort((IComparer)m_OrderLevelPromotions[0]); //bef merging
                    EliminateDuplicates(ref m_OrderLevelPromotions);
                    m_OrderLevelPromotions.Sort();
                }


            }//else for if (m_RetailerPOS != null)
        }//InitOrderInfoWhenPricesComeFmDBOrPOS()

        /// <summary>
        /// Reads each product-level charge; valid ones become product lines with the charge or
        /// promotion subtype and are queued in m_ProductCharges, carrying the priceable item id and
        /// name of m_Products[productIndex] as their parent fields.
        /// </summary>
        private void InitOrderInfoWhenPricesComeFmDB_ProductCharges(int productIndex, int numCharges)
        {
            //fill in the product charges
            for (int x = 0; x < numCharges; x++)
            {
                OrderPricingChargeType chargeType;
                PricingLineItem pliProductCharge = new PricingLineItem();

                bool bGotValid = InitOrderInfoWhenPricesComeFmDB_GetChargeInfo(productIndex, x, pliProductCharge,
                    out chargeType);
                if (bGotValid)
                {
                    pliProductCharge.type = eLineType.LINE_ITEM_PRODUCT;
                    pliProductCharge.subtype = ConvertChargeToSubType(chargeType);

                    m_ProductCharges.Add(pliProductCharge);

                    // we need the name of the parent charge to determine priority when we sort the product charges
                    // and put the meaningful ones in last, so that they overwrite the meaningless ones
                    // in a critical case: discount pack.
                    pliProductCharge.parentPriceableItemId = ((PricingLineItem)m_Products[productIndex]).priceableItemId;
                    pliProductCharge.parentName = ((PricingLineItem)m_Products[productIndex]).name;

                }
            }
        }

        /// <summary>
        /// Fills pli from the order for an order-level charge (productIndex below 0) or a
        /// product-level charge, and sets how it is priced. Returns false only for a
        /// database-priced charge with no priceable item id, which callers drop.
        /// </summary>
        private bool InitOrderInfoWhenPricesComeFmDB_GetChargeInfo(int productIndex, int productChargeIndex,
            PricingLineItem pli,
            out OrderPricingChargeType chargeType)
        {

            object oUniqueIds = null;
            object oUsageData = null;
            object arrApuUniqueIdToParent = null;

            string sDescription = null;
            decimal dVal = 0;
            string sOverriddenPrice = null;
            decimal dRate = 0;

            // With write access the overloads also return usage ids and usage data, and for
            // product charges a map from usage id to parent usage id; read-only access yields none
            // of these.
            if (m_pOrderPricingRWAccessor != null)
            {
                if (productIndex < 0)
                {
                    pli.quantity = m_pOrderPricingRWAccessor.GetChargeInfo(
                        productChargeIndex,
                        out pli.id,
                        out pli.dest,
                        out sDescription,
                        out sOverriddenPrice,
                        out pli.UPC,
                        out dVal,
                        out dRate,
                        out chargeType,
                        out pli.name,
                        out oUniqueIds,
                        out oUsageData);
                }
                else
                {
                    pli.quantity = m_pOrderPricingRWAccessor.GetProductChargeInfo(
                        productIndex, productChargeIndex,
                        out pli.id,
                        out pli.dest,
                        out sDescription,
                        out sOverriddenPrice,
                        out pli.UPC,
                        out dVal,
                        out dRate,
                        out chargeType,
                        out pli.name,
                        out oUniqueIds,
                        out oUsageData,
                        out arrApuUniqueIdToParent);
                }

            }
            else
            {
                if (productIndex < 0)
                {
                    pli.quantity = m_pOrderPricingAccessor.GetChargeInfo(
                        productChargeIndex,
                        out pli.id,
                        out pli.dest,
                        out sDescription,
                        out sOverriddenPrice,
                        out pli.UPC,
                        out dVal,
                        out dRate,
                        out chargeType,
                        out pli.name);
                }
                else
                {
                    pli.quantity = m_pOrderPricingAccessor.GetProductChargeInfo(
                        productIndex, productChargeIndex,
                        out pli.id,
                        out pli.dest,
                        out sDescription,
                        out sOverriddenPrice,
                        out pli.UPC,
                        out dVal,
                        out dRate,
                        out chargeType,
                        out pli.name);
                }
            }

            // Could be a fee or a charge with a rate attribute only...in either case
            // it has a non-zero quantity which makes this an actual item that should be included.
            bool bThisType = (dVal == new decimal(0) && dRate == new decimal(0));
            // When dVal and dRate are both zero the charge is priced from the database through a
            // band record; a non-zero dRate is taken as a fixed sole price (PRICE); otherwise dVal
            // is a rate (RATE), later applied to the parent or to an order-level base.
            if (bThisType)
            {
                PricingDataObj.GetDataAndPriceableItemForCharge(pli.id, pli.dest,
                            sDescription, out pli.name,
                            out pli.priceableItemId, out pli.sortValue);

                // If an item is not found in the database, don't include in InvoiceItem list.
                if (pli.priceableItemId == null || pli.priceableItemId.Length == 0)
                {
                    return (false);
                }
                else
                {

                    pli.solePrice = 0;

                    bool bPrice_is_overridden = (sOverriddenPrice != null);
                    if (bPrice_is_overridden)
                    {
                        pli.solePrice = System.Convert.ToDecimal(sOverriddenPrice);
                        pli.solePrice = PricingData.RestoreDecimalPoint(
                            pli.solePrice,
                            this.PricingDataObj.DecimalPlaces
                        );

                    }

                    // Charge bands work like product bands: created with this quantity and a line
                    // count of 1, or accumulated, and an override on any instance overrides the
                    // whole band.
                    if (!m_Bands.Contains(pli.priceableItemId))
                    {
                        BandPricing bpInit = new BandPricing(
                                pli.priceableItemId,
                                //dRate = dVal = 0 (see above)
                                ePriceableItemType.PRICEABLE_ITEM_CHARGE,
                                pli.quantity,
                                1,
                                new decimal(0),
                                new decimal(0),
                                (bPrice_is_overridden) ? pli.solePrice : new decimal(0),
                                bPrice_is_overridden,
                                pli.UPC
                                );

                        m_Bands.Add(pli.priceableItemId, bpInit);
                    }
                    else
                    {
                        // We might get other instances of this product.  If we do, combine into one line item,
                        // and add instance to quantity.

                        ((BandPricing)m_Bands[pli.priceableItemId]).quantity += pli.quantity;
                        ((BandPricing)m_Bands[pli.priceableItemId]).numLineItemsUsingThisItem++;

                        if (bPrice_is_overridden)
                        {
                            ((BandPricing)m_Bands[pli.priceableItemId]).bPriceIsOverridden = true;
                            ((BandPricing)m_Bands[pli.priceableItemId]).solePrice = pli.solePrice;
                        }

                    }
                }

            }
            else if (dRate != new decimal(0))
            {  // rate used for fee-based charges
                pli.solePrice = dRate;
                pli.soleType = eValueType.PRICE;
            }
            else
            {  // rate used for product-based charges
                pli.soleRate = dVal;
                pli.soleType = eValueType.RATE;
            }

            // Usage infos are built for every valid charge, whichever way it is priced.
            int[] arrUniqueIds = (int[])oUniqueIds;
            int[] arrUsageData = (int[])oUsageData;

            // track the usage info collection 
            if (arrUniqueIds == null || arrUniqueIds.Length == 0 || arrUsageData == null || arrUsageData.Length == 0)
            {
                pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>();
            }
            else
            {
                pli.arrUsageInfo = new System.Collections.Generic.List<UsageInfo>(arrUniqueIds.Length);

                for (int y = 0; y < arrUniqueIds.Length; y++)
                {
                    int nUsageUniqueID = arrUniqueIds[y];
                    int nUsageInfo = arrUsageData[y];

                    UsageInfo ui = new UsageInfo(nUsageUniqueID, nUsageInfo);

                    if (arrApuUniqueIdToParent != null)
                    {
                        // Each usage id is looked up in the parent map, an array of
                        // DictionaryEntry with int keys and values; a match sets parentId, which
                        // revenue writing uses to add this charge to its product.
                        DictionaryEntry[] kvArray = arrApuUniqueIdToParent as DictionaryEntry[];
                        if (kvArray != null && kvArray.Count() > 0)
                        {
                            foreach (DictionaryEntry apuUniqueIdToParent in kvArray)
                            {
                                if (nUsageUniqueID == (int)apuUniqueIdToParent.Key)
                                {
                                    ui.parentId = (int)apuUniqueIdToParent.Value;
                                    break;
                                }
                            }
                        }
                    }


                    pli.arrUsageInfo.Add(ui);
                }
            }

            // Own-priced charges are always valid; they are priced later by the own-priced charge
            // steps.
            return (true);
        }

        /// <summary>
        /// Rebuilds m_Products with each product line followed by every queued product charge that
        /// IsParent assigns to it, in queue order. A queued charge that matches no product does not
        /// appear in the new list.
        /// </summary>
        private void InitOrderInfoWhenPricesComeFmDB_MergeProductCharges()
        {
            int num = m_ProductCharges.Count;
            if (num == 0)
                return;

            ArrayList newProducts = new System.Collections.ArrayList(m_Products.Count + m_ProductCharges.Count);

            for (int i = 0; i < m_Products.Count; i++)
            {
                PricingLineItem product = (PricingLineItem)m_Products[i];
                newProducts.Add(product);
                // we no longer have to be careful to make sure that m_ProductCharges isn't out of order...
                for (int y = 0; y < m_ProductCharges.Count; y++)
                {
                    PricingLineItem prodCharge =
                        (PricingLineItem)m_ProductCharges[y];
                    if (product.IsParent(prodCharge))
                    {
                        newProducts.Add(prodCharge);
                    }
                }
            }
            // The list is replaced as a whole; the queued charges also remain in m_ProductCharges
            // until the next build.
            m_Products = newProducts;
        }//InitOrderInfoWhenPricesComeFmDB_MergeProductCharges()


        #endregion internal private helpers here
    }
}//EOF
