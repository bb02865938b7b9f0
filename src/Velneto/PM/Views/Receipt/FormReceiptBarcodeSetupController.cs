/*
 * Backs a receipt barcode settings screen by holding working copies of the stored receipt
 * settings. EnteringForm copies the values from ReceiptSettingHelper into private fields and
 * properties, the setters change only those copies, and SaveAllSettings writes them back.
 * ChangesMadeVerify compares the copies with the stored values and sets the flag that ChangesMade
 * reports, so it must run before ChangesMade is read. The setters keep the options consistent:
 * order totals exclude line items and external release, and turning printing off clears the
 * dependent options. Device enablers decide which optional buttons appear.
 */
namespace Velneto.PM.Views.Receipt {
	using System;
	using System.Windows.Forms;
	using Microsoft.ApplicationBlocks.UIProcess;
	using Velneto.PM.Views.Keyboards;
	using Velneto.PM.GUIComponents;
	using Velneto.PM.AppObjects;
	using Velneto.PM.EnablerManagement;
	using Velneto.RetailPlatform.ReceiptPrinting;
	using Velneto.RetailPlatform.Logging;

	public class FormReceiptBarcodeSetupController : SetupKioskFormController,FormReceiptBarcodeSetup.IController 
	{

		private LoggingHelper _logger = new LoggingHelper("FormReceiptBarcodeSetupController");
		private bool hasDataChanged;

		/// <summary>
		/// Working copies of the stored settings; the initial values below only hold until
		/// EnteringForm overwrites them.
		/// </summary>
		private bool BarcodePrintEnabled;
		private BarcodeLineAttributes.BarcodeFormat BarcodeMode;
		private bool LineItemEnabled = true;
		private bool OrderTotalEnabled = false;
		private bool IncludeTaxes = true;
		private string Ucc128Prefix = "0000";
		private string ITFPrefix = "23";
		private bool ITFEnabled = false;
		private bool APEXBarcodeEnabled = false;
		/// <summary>
		/// Whether the ExternalOrderRelease device is enabled, read once on entering; it gates the
		/// button, while externalRelease holds the setting itself.
		/// </summary>
		private bool enabledExternalRelease;
		private bool externalRelease;

		public FormReceiptBarcodeSetupController(Navigator navigator) : base(navigator)
		{

		}

		public virtual void EnteringForm()
		{
			BarcodePrintEnabled = ReceiptSettingHelper.BarcodePrintEnabled;
			BarcodeMode = ReceiptSettingHelper.BarcodeMode;
			LineItemEnabled = ReceiptSettingHelper.LineItemEnabled;
			OrderTotalEnabled = ReceiptSettingHelper.OrderTotalEnabled;
			IncludeTaxes = ReceiptSettingHelper.IncludeTaxesInOrderTotalBarcode;
			Ucc128Prefix = ReceiptSettingHelper.UCC128_Prefix;
			ITFPrefix = ReceiptSettingHelper.ITF_Prefix;
			ITFEnabled = ReceiptSettingHelper.ITFEnabled;
			APEXBarcodeEnabled = ReceiptSettingHelper.ApexBarcode;
			enabledExternalRelease = EnablerManager.IsDeviceEnabled("ExternalOrderRelease");
			externalRelease = ReceiptSettingHelper.ExternalOrderReleaseEnabled;
			QRLineItemsEnabled = ReceiptSettingHelper.QRLineItemsEnabled;
			Code128SummaryEnabled = ReceiptSettingHelper.Code128SummaryEnabled;

			// The copies now match storage, so the form starts with no pending changes.
			hasDataChanged = false;
		}

		public bool ChangesMade
		{
			get
			{
				return this.hasDataChanged;
			}
		}

		/// <summary>
		/// Re-reads every compared setting from storage on each call; a difference in any one of
		/// them sets the flag to true, and the flag goes back to false only if all match.
		/// </summary>
		public void ChangesMadeVerify()
		{
			bool prevBarcodePrintEnabled = ReceiptSettingHelper.BarcodePrintEnabled;
			BarcodeLineAttributes.BarcodeFormat prevBarcodeMode = ReceiptSettingHelper.BarcodeMode;
			bool prevLineItemEnabled = ReceiptSettingHelper.LineItemEnabled;
			bool prevOrderTotalEnabled = ReceiptSettingHelper.OrderTotalEnabled;
			string prevUCC128Prefix = ReceiptSettingHelper.UCC128_Prefix;
			string prevITFPrefix = ReceiptSettingHelper.ITF_Prefix;
			bool prevIncludeTaxes = ReceiptSettingHelper.IncludeTaxesInOrderTotalBarcode;
			bool prevAPEXBarcodeEnabled = ReceiptSettingHelper.ApexBarcode;
			bool prevExternalRelease = ReceiptSettingHelper.ExternalOrderReleaseEnabled;
			bool prevQRLineItemEnabled = ReceiptSettingHelper.QRLineItemsEnabled;
			bool prevCode128Enabled = ReceiptSettingHelper.Code128SummaryEnabled;

			if(prevBarcodePrintEnabled == this.BarcodePrintEnabled
				&& prevBarcodeMode == this.BarcodeMode
				&& prevLineItemEnabled == this.LineItemEnabled
				&& prevOrderTotalEnabled == this.OrderTotalEnabled
				&& prevUCC128Prefix.Equals(this.Ucc128Prefix)
				&& prevITFPrefix.Equals(this.ITFPrefix)
				&& prevIncludeTaxes == this.IncludeTaxes
				&& prevAPEXBarcodeEnabled == this.APEXBarcodeEnabled
				&& prevExternalRelease == this.ExternalOrderRelease
				&& prevQRLineItemEnabled == this.QRLineItemsEnabled
				&& prevCode128Enabled == this.Code128SummaryEnabled)
			{
				this.hasDataChanged = false;
			}
			else
			{
				this.hasDataChanged = true;
			}
		}

		public bool SaveAllSettings()
		{
			// The flag is cleared before writing, and the method returns true on every path.
			this.hasDataChanged = false;
			ReceiptSettingHelper.BarcodePrintEnabled = this.BarcodePrintEnabled;
			ReceiptSettingHelper.BarcodeMode = this.BarcodeMode;
			ReceiptSettingHelper.LineItemEnabled = this.LineItemEnabled;
			ReceiptSettingHelper.OrderTotalEnabled = this.OrderTotalEnabled;
			ReceiptSettingHelper.IncludeTaxesInOrderTotalBarcode = this.IncludeTaxes;
			ReceiptSettingHelper.UCC128_Prefix = this.Ucc128Prefix;
			ReceiptSettingHelper.ITF_Prefix = this.ITFPrefix;
			ReceiptSettingHelper.ApexBarcode = this.APEXBarcodeEnabled;
			ReceiptSettingHelper.ExternalOrderReleaseEnabled = this.ExternalOrderRelease;
			ReceiptSettingHelper.QRLineItemsEnabled = this.QRLineItemsEnabled;
			ReceiptSettingHelper.Code128SummaryEnabled = this.Code128SummaryEnabled;

			return true;
		}

		public bool getBarcodePrintEnabled()
		{
			return BarcodePrintEnabled;
		}
		public BarcodeLineAttributes.BarcodeFormat getBarcodeFormat()
		{
			return BarcodeMode;
		}
		public bool getLineItemEnabled()
		{
			return LineItemEnabled;
		}
		public bool getOrderTotalEnabled()
		{
			return OrderTotalEnabled;
		}
		public bool getIncludeTaxes()
		{
			return IncludeTaxes;
		}
		public string getUCC128Prefix()
		{
			return Ucc128Prefix;
		}
		public string getITFPrefix()
		{
			return ITFPrefix;
		}
		public bool getITFEnabled()
		{
			return ITFEnabled;
		}
		public bool getAPEXBarcodeEnabled()
		{
			return APEXBarcodeEnabled;
		}
		/// <summary>
		/// Evaluated on each read against the enabler, so the result is not cached from
		/// EnteringForm.
		/// </summary>
		public bool ShowQRLineItemsButton
		{ get { return EnablerManager.IsDeviceEnabled("BitmapReceiptPrinter"); } }

		public bool QRLineItemsEnabled
		{ get; set; }
		public bool ShowCode128SummaryButton
		{ get { return EnablerManager.IsDeviceEnabled("TelroVioAustralia"); } }

		public bool Code128SummaryEnabled
		{ get; set; }

		/// <summary>
		/// Turning printing off clears every dependent option, including taxes, so none is saved as
		/// enabled while printing is off. Turning it back on restores nothing: the options stay
		/// false until set again.
		/// </summary>
		public void setBarcodePrintEnabled(bool val)
		{
			BarcodePrintEnabled = val;
			if (false == val)
			{
				IncludeTaxes = false;
				APEXBarcodeEnabled = false;
				LineItemEnabled = false;
				OrderTotalEnabled = false;
				ExternalOrderRelease = false;
				QRLineItemsEnabled = false;
				Code128SummaryEnabled = false;
			}
		}
		public void setBarcodeFormat(BarcodeLineAttributes.BarcodeFormat val)
		{
			BarcodeMode = val;
		}
		/// <summary>
		/// Line items and order total are mutually exclusive. For example, with OrderTotalEnabled
		/// true, setLineItemEnabled(true) makes it false. A later setLineItemEnabled(false) leaves
		/// both false.
		/// </summary>
		public void setLineItemEnabled(bool val)
		{
			LineItemEnabled = val;
			if (val)
			{
				OrderTotalEnabled = false;
			}
		}
		/// <summary>
		/// Enabling order total clears both line items and external release. Disabling it changes
		/// no other option.
		/// </summary>
		public void setOrderTotalEnabled(bool val)
		{
			OrderTotalEnabled = val;
			if (val)
			{
				ExternalOrderRelease = false;
				LineItemEnabled = false;
			}
		}
		public void setIncludeTaxes(bool val)
		{
			IncludeTaxes = val;
		}
		public void setUCC128Prefix(string val)
		{
			Ucc128Prefix = val;
		}
		public void setITFPrefix(string val)
		{
			ITFPrefix = val;
		}
		public void setAPEXBarcodeEnabled(bool val)
		{
			APEXBarcodeEnabled = val;
		}
		public bool ApexEnabled()
		{
			return EnablerManager.IsDeviceEnabled("APEX");
		}
		/// <summary>
		/// Valid means the text parses as a base-10 integer and is exactly four characters long.
		/// "0000" passes, "123" parses but fails on length, and "12a4" fails to parse and is
		/// logged.
		/// </summary>
		public bool validateUCC128Prefix()
		{
			string prefix = this.Ucc128Prefix;
			int num;
			try
			{
				num = Convert.ToInt32(prefix, 10);
			}
			catch (Exception)
			{
				_logger.LogInfo("FormReceiptBarcodeSetup: validateUCC128Prefix: prefix not valid " + prefix);
				return false;
			}
			// The length check keeps leading zeros significant, which the parsed number alone
			// would lose.
			if (prefix.Length != 4)
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// The same check as the UCC-128 prefix, but it requires exactly two characters. The
		/// default "23" passes and "5" fails.
		/// </summary>
		public bool validateITFPrefix()
		{
			string prefix = this.ITFPrefix;
			int num;
			try
			{
				num = Convert.ToInt32(prefix, 10);
			}
			catch (Exception)
			{
				_logger.LogInfo("FormReceiptBarcodeSetup: validateITFPrefix: prefix not valid " + prefix);
				return false;
			}
			if (prefix.Length != 2)
			{
				return false;
			}
			return true;
		}
		public bool IsPricingEnabled() { return PricingHelper.PricingEnabled; }
		/// <summary>
		/// Shown only while barcode printing is on and the external release device is enabled.
		/// </summary>
		public bool ShowExternalOrderReleaseButton
		{ get { return BarcodePrintEnabled && enabledExternalRelease; } }
		/// <summary>
		/// Setting this to true clears order total, mirroring setOrderTotalEnabled. It is used by
		/// the setters and by ChangesMadeVerify in place of the raw field.
		/// </summary>
		public bool ExternalOrderRelease
		{
			get { return externalRelease; }
			set
			{
				externalRelease = value;
				if (value)
				{
					OrderTotalEnabled = false;
				}
			}
		}
		///<summary>
		/// Handle IOTouchkeyboard Action button in form
		///</summary>
		public override void HandleAction()
		{
			base.HandleAction();
		}
		///<summary>
		/// Handle IOTouchkeyboard Previous button in form
		///</summary>
		public override void HandlePrevious()
		{
			base.HandlePrevious();
		}

		public override bool HandleStartOver()
		{
			// Adds nothing to the base kiosk controller and returns its result unchanged.
			return base.HandleStartOver();
		}
	}
}
