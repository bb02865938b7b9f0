/*
 * Wraps receipt-related configuration values in static properties, each reading or writing one
 * fixed key and value name through Cfg and supplying a default when the value is absent. Most
 * settings sit under a custom-info key, a barcode key or a general key, with separate offsite and
 * onsite custom-info keys. Changing the barcode format is the one setter with side effects: it
 * reloads UPC codes and barcode overrides from the database, may notify the retailer POS and
 * refreshes pricing, and UpdateBarcode repeats that reload for the stored format.
 * CalculatePriceCheckDigit turns a price into a single check digit using the current barcode
 * format and fixed digit mapping arrays. The class holds no fields beyond constants, so every
 * property read goes back to configuration.
 */
using System;
using System.Collections.Generic;
using System.Text;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.CriticalPathSolutions;
using Velneto.RetailPlatform.Pricing;

namespace Velneto.PM.AppObjects
{
    /// <summary>
    /// Encapsulates all receipt-related setting accesses.
    /// Accesses Config util.
    /// </summary>
    public class ReceiptSettingHelper
    {
        /// <summary>
        /// Receipt destination choices; ReceiptDestinationMode stores them as their int values, so
        /// renumbering a member changes how already stored settings are read back.
        /// </summary>
        public enum ReceiptDestination
        {
            /// <summary>
            /// Value 0, which is also what ReceiptDestinationMode returns when nothing is stored.
            /// </summary>
            RD_PHOTO_PRINTER = 0,
            RD_RECEIPT_PRINTER = 1
        }

        #region Constants

        /// <summary>
        /// Root key name; the custom-info, barcode and general keys below are full paths under it
        /// written out literally rather than built from this constant.
        /// </summary>
        private const string ReceiptSettingsKey = "ReceiptSettings";
        // Receipt CustomInfo regkeys
        private const string ReceiptCustomInfoSettingKey = @"ReceiptSettings\CustomInfoSetting";

        // Private receipt-related keys - should not be configurable via GUI
        private const string ReceiptBarcodeSettingKey = @"ReceiptSettings\BarcodeSetting";

        // Private receipt-related keys - should not be configurable via GUI
        private const string ReceiptGeneralSettingKey = @"ReceiptSettings\GeneralSetting";

        /// <summary>
        /// Root of the private settings; the barcode files key below is a path under it.
        /// </summary>
        private const string ReceiptPrivateKey = @"ReceiptSettingsPrivate";

        // Location of default barcode filenames
        private const string ReceiptBarcodeFilesKey = @"ReceiptSettingsPrivate\BarcodeFormat_UPCFiles";

        // CustomInfoItem keys
        private const string CustomInfoValue1 = @"Value1";
        /// <summary>
        /// Together with Value1 above, these value names are shared by the custom-info key and by
        /// both the offsite and onsite Values keys, so item N uses the value name "ValueN" in all
        /// three places.
        /// </summary>
        private const string CustomInfoValue2 = @"Value2";
        private const string CustomInfoValue3 = @"Value3";
        private const string CustomInfoValue4 = @"Value4";
        private const string CustomInfoValue5 = @"Value5";

        // Setting if the receipt barcode setup is enabled
        private const string BarcodeSetupEnabledValue = @"EnableBarcodeSetup";

        // Setting if the receipt barcode should be printed 
        private const string BarcodePrintEnabledValue = @"EnableBarcodePrint";

        // Type of print barcode on the receipt
        private const string BarcodeFormatValue = @"BarcodeFormat";
                
        // Setting to include taxes in the order total barcode
        private const string IncludeTaxesInOrderTotalBarcodeValue = @"IncludeTaxesInOrderTotalBarcode";

        // Setting to enable the product list barcodes
        private const string LineItemEnabledValue = @"LineItemBarcode";

        // Setting to enable the order total barcodes
        private const string OrderTotalEnabledValue = @"OrderTotalBarcode";

        // Setting to enable external order release barcodes
        private const string ExternalOrderReleaseEnabledValue = @"ExternalOrderRelease";

        // Setting to enable QR barcodes containing transaction
        // details that are printed below each barcode on
        // the receipt.
        private const string QRLineItemsEnabledValue = @"QRLineItems";

        /// <summary>
        /// Setting to enable Code128 barcode for transaction summary
        /// </summary>
        private const string Code128SummaryEnabledValue = @"Code128Summary";

        // Setting for UCC128 transaction barcodes
        private const string Ucc128PrefixValue = @"UCC128_Prefix";

        // Setting for ITF transaction barcodes
        private const string ITFPrefixValue = @"ITF_Prefix";

        // Setting for ITF transaction barcodes
        private const string ITFEnabledValue = @"ITF_Enabled";

        // Setting for APEX transaction barcodes
        private const string APEXBarcodeValue = @"APEXBarcode";

        // Setting for use of the printer
        private const string PrinterEnabledValue = @"PrinterEnabled";

        // Setting for printing receipt before password
        private const string PrintBeforePasswordEnabledValue = @"PrintBeforePassword";

        // Setting for double receipt
        private const string DoubleReceiptEnabledValue = @"DoubleReceiptEnabled";

        // Setting for bypass error on receipt
        private const string BypassErrorEnabledValue = @"BypassErrorEnabled";

        // Setting: Print Prod List recpts & SO List recpt at end only
        private const string PrintSplitReceiptValue = @"PrintSplitReceipt";
        /// <summary>
        /// Read by ProductIdsForSplitReceipt with no default argument, so an absent value returns
        /// whatever the two-argument GetString gives.
        /// </summary>
        private const string SplitReceiptProductIdsValue = @"ProductIdsOnSplitReceipt";

        // Setting for printing receipt to either photo printer or whitebox printer(receipt printer)
        private const string ReceiptDestinationValue = @"ReceiptDestination";

        #endregion

        #region CustomInfoItems

        #region CustomInfoItem1
        /// <summary>
        /// Gets/Sets CustomInfoItem1.
        /// </summary>
        public static string CustomInfoItem1
        {
            get
            {
                // An absent value reads as an empty string through the default passed here.
                return (Cfg.GetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue1, ""));
            }

            set
            {
                // Writes straight through with no validation; the next read of the getter sees the
                // new text.
                Cfg.SetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue1, value);
            }
        }

        #endregion

        #region CustomInfoItem2
        /// <summary>
        /// Gets/Sets CustomInfoItem2.
        /// </summary>
        public static string CustomInfoItem2
        {
            get
            {
                // Same key as CustomInfoItem1; items 1 to 5 differ only in the value name they
                // use.
                return (Cfg.GetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue2, ""));
            }

            set
            {
                Cfg.SetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue2, value);
            }
        }

        #endregion

        #region CustomInfoItem3
        /// <summary>
        /// Gets/Sets CustomInfoItem3.
        /// </summary>
        public static string CustomInfoItem3
        {
            get
            {
                return (Cfg.GetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue3, ""));
            }

            set
            {
                Cfg.SetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue3, value);
            }
        }

        #endregion

        #region CustomInfoItem4
        /// <summary>
        /// Gets/Sets CustomInfoItem4.
        /// </summary>
        public static string CustomInfoItem4
        {
            get
            {
                return (Cfg.GetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue4, ""));
            }

            set
            {
                Cfg.SetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue4, value);
            }
        }

        #endregion

        #region CustomInfoItem5
        /// <summary>
        /// Gets/Sets CustomInfoItem5.
        /// </summary>
        public static string CustomInfoItem5
        {
            get
            {
                return (Cfg.GetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue5, ""));
            }

            set
            {
                Cfg.SetString(ReceiptCustomInfoSettingKey, ReceiptSettingHelper.CustomInfoValue5, value);
            }
        }

        #endregion

        #endregion

        #region Barcode

        #region BarcodeSetupEnabled

        /// <summary>
        /// Gets or sets BarcodeSetupEnabled.
        /// </summary>
        public static bool BarcodeSetupEnabled
        {
            get
            {
                // Defaults to true when the value has never been stored.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, BarcodeSetupEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, BarcodeSetupEnabledValue, value);
            }
        }

        #endregion

        #region BarcodePrintEnabled

        /// <summary>
        /// Gets or sets BarcodePrintEnabled.
        /// </summary>
        public static bool BarcodePrintEnabled
        {
            get
            {
                // Defaults to true, so barcodes print unless the value is explicitly stored as
                // false.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, BarcodePrintEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, BarcodePrintEnabledValue, value);
            }
        }

        #endregion

        #region BarcodeFormat

        /// <summary>
        /// Gets or sets BarcodeFormat.
        /// </summary>
        public static BarcodeFormat BarcodeMode
        {
            get
            {
                // Stored as an int, with UPCA as the absent-value default; any stored number is
                // cast without a range check, so a number with no named member comes back as is
                // and BarcodeName later reports it as "UPCA".
                return (BarcodeFormat)Cfg.GetInt(ReceiptBarcodeSettingKey, BarcodeFormatValue, ((int)BarcodeFormat.UPCA));
            }

            set
            {
                // Uses the GetInt overload without a default, unlike the getter above, to read the
                // format currently stored.
                BarcodeFormat currMode = (BarcodeFormat)Cfg.GetInt(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.BarcodeFormatValue);
                // Assigning the format already stored does nothing: no database reload, no POS
                // notice and no pricing refresh.
                if (currMode != value)
                {
                    DBUpcUpdater upcUpdater = new DBUpcUpdater();
                    try
                    {
                        // The UPC codes are loaded for the new format before it is saved, so this
                        // runs while configuration still holds the old format.
                        upcUpdater.LoadUPCCodeFromDatabase(value);
                        // Sits in the same try as the UPC load, so if that load throws, the
                        // overrides are not added.
                        BarcodeOverrideHelper.Instance.AddBarcodeOverridesInDB(value);
                    }
                    catch (Exception err)
                    {
                        // A failure in either database step is only logged; execution carries on,
                        // so the new format is still saved and pricing still refreshed.
                        LoggingHelper appLog = new LoggingHelper("ReceiptSettingHelper");
                        appLog.LogErr("Exception updating UPC codes for new barcode format. " + err.ToString());
                    }   
                    // Saved only after the database work, whether or not it succeeded.
                    Cfg.SetInt(ReceiptBarcodeSettingKey, BarcodeFormatValue, ((int)value));

                    // Check to see if the pricing data came from Local Pricing
                    if (!Cfg.GetBool("PrivPayProcessing\\GeneralSettings\\", "UseLocalPricing", true))
                    {
                        // Pricing Data did not come from local pricing, so notify
                        // retailer pos of the barcode type change
                        Velneto.RetailPlatform.CriticalPathSolutions.RetailerPOSCommands.GetSingleton().NewUPCType((int)value);
                    }

                    // Reload pricing
                    Velneto.RetailPlatform.Pricing.PricingData.GetSingleton().Refresh();
                }   
            }
        }

        #endregion

        #region BarcodeName
        /// <summary>
        /// Maps the current format to a display name: Code128, EAN13 and ITF get their own names,
        /// and every other value, including numbers with no named member, falls to "UPCA".
        /// </summary>
        public static string BarcodeName
        {

            get
            {
                // Overwritten by every branch of the switch, so the default case is what decides
                // the fallback.
                string retVal = "UPCA";
                // Reads through BarcodeMode, so its absent-value default of UPCA applies here as
                // well.
                BarcodeFormat barcodeMode = BarcodeMode;
                switch (barcodeMode)
                {
                    case BarcodeFormat.Code128:
                        retVal = "Code128";
                        break;
                    case BarcodeFormat.EAN13:
                        retVal = "EAN13";
                        break;
                    case BarcodeFormat.ITF:
                        retVal = "ITF";
                        break;
                    case BarcodeFormat.UPCA:
                        retVal = "UPCA";
                        break;
                    default:
                        retVal = "UPCA";
                        break;
                }

                return retVal;
            }
        }
        #endregion
        #region LineItemEnabled

        /// <summary>
        /// Gets or sets LineItemEnabled.
        /// </summary>
        public static bool LineItemEnabled
        {
            get
            {
                // Defaults to true when absent.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, LineItemEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, LineItemEnabledValue, value);
            }
        }

        #endregion

        #region IncludeTaxesInOrderTotalBarcode

        /// <summary>
        /// Gets or sets IncludeTaxesInOrderTotalBarcode.
        /// </summary>
        public static bool IncludeTaxesInOrderTotalBarcode
        {
            get
            {
                // Defaults to true, so taxes are included unless the value is stored as false.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, IncludeTaxesInOrderTotalBarcodeValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, IncludeTaxesInOrderTotalBarcodeValue, value);
            }
        }

        #endregion

        #region OrderTotalEnabled

        /// <summary>
        /// Gets or sets OrderTotalEnabled.
        /// </summary>
        public static bool OrderTotalEnabled
        {
            get
            {
                // Defaults to false, unlike the line-item setting, which defaults to true.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, OrderTotalEnabledValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, OrderTotalEnabledValue, value);
            }
        }

        #endregion

        #region QRLineItemsEnabled

        /// <summary>
        /// Gets or sets QRLineItemsEnabled.
        /// </summary>
        public static bool QRLineItemsEnabled
        {
            get
            {
                // Defaults to false when absent.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, QRLineItemsEnabledValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, QRLineItemsEnabledValue, value);
            }
        }

        #endregion

        #region Code128SummaryEnabled

        /// <summary>
        /// Gets or sets enable status for printing code128 barcode on
        /// transaction summary receipt.
        /// </summary>
        public static bool Code128SummaryEnabled
        {
            get
            {
                // Defaults to false when absent.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, Code128SummaryEnabledValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, Code128SummaryEnabledValue, value);
            }
        }

        #endregion

        #region ExternalOrderReleaseEnabled

        /// <summary>
        /// Gets or sets ExternalOrderReleaseEnabled.
        /// </summary>
        public static bool ExternalOrderReleaseEnabled
        {
            get
            {
                // Defaults to false when absent.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, ExternalOrderReleaseEnabledValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, ExternalOrderReleaseEnabledValue, value);
            }
        }

        #endregion

        #region UCC128_Prefix

        
        /// <summary>
        /// Gets and Sets the Ucc128 Prefix
        /// </summary>
        public static string UCC128_Prefix
        {
            get
            {
                // An absent prefix reads as "0000"; the prefix is stored and returned as text, so
                // its leading zeros are kept.
                return Cfg.GetString(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.Ucc128PrefixValue, "0000");
            }
            set
            {
                Cfg.SetString(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.Ucc128PrefixValue, value);
            
            }
        }


        #endregion

        #region ITF_Prefix
        /// <summary>
        /// Gets and Sets the ITF Prefix
        /// </summary>
        public static string ITF_Prefix
        {
            get
            {
                // An absent prefix reads as "23"; like the UCC128 prefix it is kept as a string,
                // not a number.
                return Cfg.GetString(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.ITFPrefixValue, "23");
            }
            set
            {
                Cfg.SetString(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.ITFPrefixValue, value);

            }
        }


        #endregion

        #region ITFEnabled
        /// <summary>
        /// Gets or sets ITFEnabled.
        /// </summary>
        public static bool ITFEnabled
        {
            get
            {
                // Defaults to false; this flag is stored apart from BarcodeMode, and the
                // BarcodeMode setter does not touch it, so choosing ITF as the format leaves this
                // value unchanged.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, ITFEnabledValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, ITFEnabledValue, value);
            }
        }


        #endregion

        #region ApexBarcode

        /// <summary>
        /// Gets or sets ApexBarcode.
        /// </summary>
        public static bool ApexBarcode
        {
            get
            {
                // Defaults to false when absent.
                return Cfg.GetBool(ReceiptBarcodeSettingKey, APEXBarcodeValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptBarcodeSettingKey, APEXBarcodeValue, value);
            }
        }
        #endregion

        #region PrinterEnabled

        /// <summary>
        /// Gets or sets PrinterEnabled.
        /// </summary>
        public static bool PrinterEnabled
        {
            get
            {
                // Kept under the general key rather than the barcode key; defaults to true.
                return Cfg.GetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrinterEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrinterEnabledValue, value);
            }
        }

        #endregion

        #region PrintAfterPickupInstructions

        /// <summary>
        /// Gets PrintAfterPickupInstructions.
        /// </summary>
        public static bool PrintAfterPickupInstructions
        {
            get
            {
                // Read-only and taken from a user-mode setting instead of Cfg, so no setter in
                // this class changes it.
                return UserModeSettings.IsEnabled("UM_PICKUP_INSTRUCTIONS_ENABLED");
            }
        }

        #endregion

        #region PrintBeforePasswordEnabled

        /// <summary>
        /// Gets or sets PrintBeforePasswordEnabled.
        /// </summary>
        public static bool PrintBeforePasswordEnabled
        {
            get
            {
                // Defaults to true when absent.
                return Cfg.GetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrintBeforePasswordEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrintBeforePasswordEnabledValue, value);
            }
        }

        #endregion

        #region DoubleReceiptEnabled

        /// <summary>
        /// Gets or sets DoubleReceiptEnabled.
        /// </summary>
        public static bool DoubleReceiptEnabled
        {
            get
            {
                // Defaults to true when absent.
                return Cfg.GetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.DoubleReceiptEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.DoubleReceiptEnabledValue, value);
            }
        }

        #endregion

        #region PrintSplitReceipt

        /// <summary>
        /// Gets or sets PrintSplitReceipt.
        /// </summary>
        public static bool PrintSplitReceipt
        {
            get
            {
                // Defaults to false, so split receipts are off until explicitly enabled.
                return Cfg.GetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrintSplitReceiptValue, false);
            }

            set
            {
                Cfg.SetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.PrintSplitReceiptValue, value);
            }
        }

        #endregion        

        #region ProductIdsForSplitReceipt

        /// <summary>
        /// Gets or sets ProductIdsForSplitReceipt.
        /// </summary>
        public static string ProductIdsForSplitReceipt
        {
            get
            {
                // No default is passed here, unlike the other string getters.
                return Cfg.GetString(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.SplitReceiptProductIdsValue);
            }

            set
            {
                Cfg.SetString(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.SplitReceiptProductIdsValue, value);
            }
        }

        #endregion


        #region BypassErrorEnabled

        /// <summary>
        /// Gets or sets BypassErrorEnabled.
        /// </summary>
        public static bool BypassErrorEnabled
        {
            get
            {
                // Defaults to true when absent.
                return Cfg.GetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.BypassErrorEnabledValue, true);
            }

            set
            {
                Cfg.SetBool(ReceiptSettingHelper.ReceiptGeneralSettingKey, ReceiptSettingHelper.BypassErrorEnabledValue, value);
            }
        }

        #endregion

        #region GetBarcodeFileFor

        /// <summary>
        /// Returns the file name stored for a barcode format, looked up under the private barcode
        /// files key.
        /// </summary>
        public static string GetBarcodeFileFor(BarcodeFormat format)
        {
            int format_id = (int)format;
            // The value name is the format's numeric enum value as text; for example, a format
            // whose enum value is 2 reads the value named "2".
            string result = Cfg.GetString(ReceiptBarcodeFilesKey, format_id.ToString());
            // The raw stored name is passed through PathAccessor.Qualify before it is returned.
            return PathAccessor.Qualify(result);
        }
        #endregion

		/// <summary>
		/// Reloads UPC codes and barcode overrides for the format already stored, then refreshes
		/// pricing; unlike the BarcodeMode setter it saves nothing, never notifies the retailer
		/// POS, and runs even when the format has not changed.
		/// </summary>
		public static void UpdateBarcode()
		{
			// Same two-argument GetInt read as the BarcodeMode setter, with no default supplied.
			BarcodeFormat currMode = (BarcodeFormat)Cfg.GetInt(ReceiptSettingHelper.ReceiptBarcodeSettingKey, ReceiptSettingHelper.BarcodeFormatValue);
			DBUpcUpdater upcUpdater = new DBUpcUpdater();
			try
			{
				// As in the setter, the override step runs only if this load does not throw.
				upcUpdater.LoadUPCCodeFromDatabase(currMode);
				BarcodeOverrideHelper.Instance.AddBarcodeOverridesInDB(currMode);
			}
			catch (Exception err)
			{
				// Database failures are logged and swallowed, so the pricing refresh below still
				// happens.
				LoggingHelper appLog = new LoggingHelper("ReceiptSettingHelper");
				appLog.LogErr("Exception updating UPC codes for new barcode format. " + err.ToString());
			}
			// Reload pricing
			Velneto.RetailPlatform.Pricing.PricingData.GetSingleton().Refresh();
		}

        #endregion
       
        #region ReceiptDestination
        /// <summary>
        /// Gets/sets ReceiptDestination, specifying where the receipt (and coupons) should be printed - receipt printer or photo printer (default)
        /// </summary>
        public static ReceiptDestination ReceiptDestinationMode
        {
            get
            {
                // An absent value gives the photo printer; a stored int is cast to the enum
                // without a range check.
                return (ReceiptDestination)Cfg.GetInt(ReceiptGeneralSettingKey, ReceiptDestinationValue, (int)ReceiptDestination.RD_PHOTO_PRINTER);
            }

            set
            {
                // Stores the enum as its int value, matching how the getter reads it back.
                Cfg.SetInt(ReceiptGeneralSettingKey, ReceiptDestinationValue, (int)value);
            }
        }

        #endregion
        /// <summary>
        /// CalculatePriceCheckDigit
        /// </summary>
        /// <param name="totalDouble"></param>
        /// <returns></returns>
        public static int CalculatePriceCheckDigit(decimal totalDouble)
        {
            // Running sum of mapped digits, later reduced to the returned check digit.
            int last_digit = 0;
            // Index i holds the character for digit i, so each loop below turns a price character
            // into its digit and then uses that digit to index a mapping array.
            char[] priceLine = new char[10] { '0', '1', '2', '3', '4', '5', '6', '7', '8', '9' };            

            //The char arrays below are the mappings needed to calculate the last digit
            //according to UPC 12.2 specs
            char[] priceCheckOdd_UPCA = new char[10] { '0', '2', '4', '6', '8', '9', '1', '3', '5', '7' }; //A
            // Each mapping array is indexed by a price digit and gives the number added to the sum
            // for that digit at its position.
            char[] priceCheckEven_UPCA = new char[10] { '0', '3', '6', '9', '2', '5', '8', '1', '4', '7' }; //B
            char[] priceCheckBoth_UPCA = new char[10] { '0', '5', '9', '4', '8', '3', '7', '2', '6', '1' }; //C
            
            char[] priceCheckOdd_EAN13 = new char[10] { '0', '5', '1', '6', '2', '7', '3', '8', '4', '9' }; //D
            char[] priceCheckEven_EAN13 = new char[10] { '0', '2', '4', '6', '8', '9', '1', '3', '5', '7' }; //E
            // Holds each digit 0 to 9 exactly once, which the reverse lookup at the end of the
            // EAN13 branch relies on to always find a match.
            char[] priceCheckBoth_EAN13 = new char[10] { '0', '5', '9', '4', '8', '3', '7', '2', '6', '1' }; //C

            // The format string sets how many integer digits are zero-padded, which fixes where
            // each digit sits in the string read below.
            string format = null;
            switch (BarcodeMode)
            {
                // UPCA pads to "00.00", so 5.2 becomes "05.20".
                case BarcodeFormat.UPCA:
                    format = "00";
                    break;
                // EAN13 and ITF pad to "000.00", so 5.2 becomes "005.20"; both then take the
                // non-UPCA branch below.
                case BarcodeFormat.EAN13:
                case BarcodeFormat.ITF:
                    format = "000";
                    break;
                // Any other format only logs a warning; format stays null and the concatenation
                // below leaves just ".00", so the integer part is not padded.
                default:
                    LoggingHelper logger = new LoggingHelper("ReceiptSettingHelper");
                    logger.LogWarn("CalculatePriceCheckDigit - Unknown barcode defined");
                    break;
            }            
            // In C# concatenating null with a string yields the string, so the null case becomes
            // ".00" rather than throwing.
            format += ".00";
            // The digit positions read below assume this padded layout; the decimal separator sits
            // at index 2 for UPCA and index 3 for the others and is never read.
            string s_price = totalDouble.ToString(format);

            // BarcodeMode is read from configuration a second time here; any format other than
            // UPCA, including unknown ones, takes the else branch.
            if (BarcodeMode == BarcodeFormat.UPCA)
            {
                //Find indexes for priceline chars in the mapping arrays
                for (int i = 0; i < 10; i++)
                {
                    // UPCA reads the two integer digits at indices 0 and 1, both through the odd
                    // array.
                    if (s_price[0] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckOdd_UPCA[i].ToString());
                        break;
                    }
                }

                // Convert.ToInt16 of a one-character digit string yields that digit's value, which
                // is added to the sum.
                for (int i = 0; i < 10; i++)
                {
                    if (s_price[1] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckOdd_UPCA[i].ToString());
                        break;
                    }
                }

                // Index 3 is the first decimal digit, read through the even array.
                for (int i = 0; i < 10; i++)
                {
                    if (s_price[3] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckEven_UPCA[i].ToString());
                        break;
                    }
                }

                // Index 4 is the second decimal digit, read through the both array.
                for (int i = 0; i < 10; i++)
                {
                    if (s_price[4] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckBoth_UPCA[i].ToString());
                        break;
                    }
                }

                // Worked example for 12.34: the string is "12.34"; '1' maps to 2, '2' to 4, '3' to
                // 9 and '4' to 8, so the sum is 23, and multiplying by 3 gives 69.
                last_digit *= 3;
                string temp = last_digit.ToString();
                // Keeps only the last decimal digit of the product, the same as taking it mod 10,
                // so 69 gives 9. A price of 100 or more, such as 123.45, yields "123.45", which
                // moves every digit along by one; the separator then lands on a position that is
                // read, matches no priceLine entry and adds nothing.
                last_digit = Convert.ToInt16(temp.Substring(temp.Length - 1));
            }
            else
            {
                //Find indexes for priceline chars in the mapping arrays
                for (int i = 0; i < 10; i++)
                {
                    // This branch reads the three integer digits at indices 0 to 2 through the
                    // odd, even and both arrays, skips the separator at index 3, then reads the
                    // decimal digits at 4 and 5.
                    if (s_price[0] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckOdd_EAN13[i].ToString());
                        break;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (s_price[1] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckEven_EAN13[i].ToString());
                        break;
                    }
                }

                // The third integer digit uses the both array, the one the final reverse lookup
                // searches.
                for (int i = 0; i < 10; i++)
                {
                    if (s_price[2] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckBoth_EAN13[i].ToString());
                        break;
                    }
                }

                // The decimal digits reuse the odd and even arrays in the same order as the first
                // two integer digits.
                for (int i = 0; i < 10; i++)
                {
                    if (s_price[4] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckOdd_EAN13[i].ToString());
                        break;
                    }
                }

                for (int i = 0; i < 10; i++)
                {
                    if (s_price[5] == priceLine[i])
                    {
                        last_digit += Convert.ToInt16(priceCheckEven_EAN13[i].ToString());
                        break;
                    }
                }

                // Worked example for 12.34: the string is "012.34"; '0' maps to 0, '1' to 2, '2'
                // to 9, '3' to 6 and '4' to 8, so the sum is 25 and the modulus is 5.
                int modulus = last_digit % 10;
                if (modulus == 0)
                {
                    // A sum that is a multiple of 10 gives 0 directly, without the lookup.
                    last_digit = 0;
                }
                else
                {
                    // Because the modulus is 1 to 9 here, the remainder is also 1 to 9.
                    int remainder = 10 - modulus;

                    // Searches the both array for the entry equal to the remainder and returns
                    // that entry's index; for a remainder of 5 the entry at index 1 is 5, so the
                    // result is 1.
                    for (int i = 0; i < 10; i++)
                    {
                        int tmp = Convert.ToInt16(priceCheckBoth_EAN13[i].ToString());
                        if (tmp == remainder)
                        {
                            last_digit = i;
                            break;
                        }
                    }
                }
            }

            // Both branches leave a single digit from 0 to 9.
            return last_digit;
        }
        #region CustomInfoItems - Offsite

        #region CustomInfoOffsiteSetupVisible
        /// <summary>
        /// Gets CustomInfoOffsiteSetupVisible.
        /// </summary>
        public static bool CustomInfoOffsiteSetupVisible
        {
            get
            {
                // Stays false unless the value exists and reads as true.
                bool result = false;
                
                // Checks that the value exists before the two-argument GetBool, which is called
                // without a default.
                if (Cfg.ValueExists(@"ReceiptSettings\CustomInfoOffsite", "SetupVisible"))
                {
                    result = Cfg.GetBool(@"ReceiptSettings\CustomInfoOffsite", "SetupVisible");
                }

                return (result);
            }
        }

        #endregion

        #region CustomInfoOffsiteItem1
        /// <summary>
        /// Gets/Sets CustomInfoOffsiteItem1.
        /// </summary>
        public static string CustomInfoOffsiteItem1
        {
            get
            {
                // Offsite items live under their own Values subkey but reuse the Value1 to Value5
                // names, so they are stored apart from CustomInfoItem1 to 5 and from the onsite
                // items.
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue1, ""));
            }

            set
            {
                // Changes only the offsite copy; the matching custom-info and onsite items keep
                // their own values.
                Cfg.SetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue1, value);
            }
        }

        #endregion

        #region CustomInfoOffsiteItem2
        /// <summary>
        /// Gets/Sets CustomInfoOffsiteItem2.
        /// </summary>
        public static string CustomInfoOffsiteItem2
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue2, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue2, value);
            }
        }

        #endregion

        #region CustomInfoOffsiteItem3
        /// <summary>
        /// Gets/Sets CustomInfoOffsiteItem3.
        /// </summary>
        public static string CustomInfoOffsiteItem3
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue3, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue3, value);
            }
        }

        #endregion

        #region CustomInfoOffsiteItem4
        /// <summary>
        /// Gets/Sets CustomInfoOffsiteItem4.
        /// </summary>
        public static string CustomInfoOffsiteItem4
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue4, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue4, value);
            }
        }

        #endregion

        #region CustomInfoOffsiteItem5
        /// <summary>
        /// Gets/Sets CustomInfoOffsiteItem5.
        /// </summary>
        public static string CustomInfoOffsiteItem5
        {
            get
            {
                // Like the other offsite items, an absent value reads as an empty string.
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue5, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOffsite\Values", ReceiptSettingHelper.CustomInfoValue5, value);
            }
        }

        #endregion

        #endregion

        #region CustomInfoItems - Onsite

        #region CustomInfoOnsiteSetupVisible
        /// <summary>
        /// Gets CustomInfoOnsiteSetupVisible.
        /// </summary>
        public static bool CustomInfoOnsiteSetupVisible
        {
            get
            {
                bool result = false;

                // Same existence check as the offsite flag; the onsite and offsite visibility
                // values are read from different keys and are independent.
                if (Cfg.ValueExists(@"ReceiptSettings\CustomInfoOnsite", "SetupVisible"))
                {
                    result = Cfg.GetBool(@"ReceiptSettings\CustomInfoOnsite", "SetupVisible");
                }

                return (result);
            }
        }

        #endregion

        #region CustomInfoOnsiteItem1
        /// <summary>
        /// Gets/Sets CustomInfoOnsiteItem1.
        /// </summary>
        public static string CustomInfoOnsiteItem1
        {
            get
            {
                // Onsite items use their own Values subkey with the shared value names, separate
                // from the offsite items.
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue1, ""));
            }

            set
            {
                // Writes only the onsite copy of item 1.
                Cfg.SetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue1, value);
            }
        }

        #endregion

        #region CustomInfoOnsiteItem2
        /// <summary>
        /// Gets/Sets CustomInfoOnsiteItem2.
        /// </summary>
        public static string CustomInfoOnsiteItem2
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue2, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue2, value);
            }
        }

        #endregion

        #region CustomInfoOnsiteItem3
        /// <summary>
        /// Gets/Sets CustomInfoOnsiteItem3.
        /// </summary>
        public static string CustomInfoOnsiteItem3
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue3, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue3, value);
            }
        }

        #endregion

        #region CustomInfoOnsiteItem4
        /// <summary>
        /// Gets/Sets CustomInfoOnsiteItem4.
        /// </summary>
        public static string CustomInfoOnsiteItem4
        {
            get
            {
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue4, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue4, value);
            }
        }

        #endregion

        #region CustomInfoOnsiteItem5
        /// <summary>
        /// Gets/Sets CustomInfoOnsiteItem5.
        /// </summary>
        public static string CustomInfoOnsiteItem5
        {
            get
            {
                // Returns an empty string when the onsite item has never been stored.
                return (Cfg.GetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue5, ""));
            }

            set
            {
                Cfg.SetString(@"ReceiptSettings\CustomInfoOnsite\Values", ReceiptSettingHelper.CustomInfoValue5, value);
            }
        }

        #endregion

        #endregion
    }
}
