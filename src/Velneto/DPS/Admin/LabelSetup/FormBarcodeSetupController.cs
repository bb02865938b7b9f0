using System;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.Admin;
using Velneto.DPS.AppObjects;
using Velneto.DPS.DPS900LabelServiceRemoting;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;
using static Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes;

namespace Velneto.DPS.Admin.LabelSetup
{
	/// <summary>
	/// Controller for the barcode setup form.
	/// </summary>
	internal class FormBarcodeSetupController : SetupKioskFormController, FormBarcodeSetup.IFormBarcodeSetupController
	{


		#region Private Fields

		private string _prefix;
		private bool _enableBarcodePrinting;
		private bool _enablePricing;
		private bool _barcodetypelineitem;
		private BarcodeFormat _barcodeFormat;
	   

		Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		string pathRpLabelMakerWorker = @"RpLabelMakerWorker";
		string valuePrintInvoiceLabel = @"PrintInvoiceLabel";

		#endregion
	
		#region Constructors and Destructors

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="navigator">Navigator used by this form controller.</param>
		public FormBarcodeSetupController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormBarcodeSetupController");
		}
		#endregion

		#region Properties

		/// <summary>
		/// Determines if barcode printing should be enabled or not based on user input.
		/// </summary>
		public bool BarcodeEnabled
		{
			get { return _enableBarcodePrinting; }
			set { _enableBarcodePrinting = value; }
		}

		public bool PricingEnabled
		{
			get { return _enablePricing; }
		}
		/// <summary>
		/// Gets or sets the UCC-128 Retailer ID based on user inputs for the UCC-128 Prefix field.
		/// </summary>
		public string UCC128Prefix
		{
			get { return _prefix; }
			set { _prefix = value.ToString(); }
		}

		public BarcodeFormat BarcodeFormat
		{
			get
			{
				return _barcodeFormat;
			}
			set
			{
				_barcodeFormat = value;
			}
		}

		public bool BarcodeTypeLineItemEnabled
		{
			get
			{
				return _barcodetypelineitem;
			}
			set
			{
				_barcodetypelineitem = value;
			}
		}
		#endregion

		#region Public Methods

		/// <summary>
		/// Save the barcode setup settings into the kiosk config file.
		/// </summary>
		public void SaveSettings()
		{
			bool bSucceeded = true;
			Boolean bEnabledInvoicing = Cfg.SetBool(pathRpLabelMakerWorker, valuePrintInvoiceLabel, (_enableBarcodePrinting || PricingHelper.PricingEnabled));
			if (!bEnabledInvoicing)
			{
				_logger.LogErr("Error enabling invoice. path=[{0}]. data=[{1}].", pathRpLabelMakerWorker + "\\" + valuePrintInvoiceLabel, _enableBarcodePrinting.ToString());
			}            
		   
			bool bBarcodeChanged = (_enableBarcodePrinting != ReceiptSettingHelper.BarcodePrintEnabled);
			ReceiptSettingHelper.BarcodePrintEnabled = _enableBarcodePrinting;
			// if barcode printing has been disabled give UpdateBarcode() a chance
			// to update the xml files to disable barcode printing.
			if (bBarcodeChanged)
			{
				ReceiptSettingHelper.UpdateBarcode();
			}
			if (_enableBarcodePrinting)
			{

				ReceiptSettingHelper.BarcodeMode = this.BarcodeFormat;
				BarCode PassbarcodeFormat = BarCode.None;
				if (this.BarcodeFormat == BarcodeFormat.UCC128)
				{
					if (_prefix.Length < 4)
					{
						_logger.LogErr("Attempted to save invalid UCC-128 Prefix. _prefix={0}", _prefix);
						bSucceeded = false;
						this.InvalidPrefix();
						return;
					}
					else
					{
						ReceiptSettingHelper.UCC128_Prefix = _prefix;
					}
				}
				else if (this.BarcodeFormat == BarcodeFormat.ITF)
				{
					PassbarcodeFormat = BarCode.Interleaved25;
				}
				else if (this.BarcodeFormat == BarcodeFormat.Code128)
				{
					PassbarcodeFormat = BarCode.Code128;
				}
				LabelMakerHelper.SetBarcode(PassbarcodeFormat, BarCodeExtension.UPC_E1);
				LabelMakerHelper.IsReceiptBarcodeEnabled = _enableBarcodePrinting;
				LabelMakerHelper.RetailerID = _prefix;
				ReceiptSettingHelper.LineItemEnabled = _barcodetypelineitem;
				ReceiptSettingHelper.OrderTotalEnabled = !_barcodetypelineitem;
				LabelMakerHelper.OrderTotalBarcodeEnabled = !_barcodetypelineitem;



			}

			// Return to the Navigator's previous location (should be the printer setup main screen).
			if (bSucceeded)
				Navigator.Navigate("previous");
		}


		public void EnteringForm()
		{
			_prefix = ReceiptSettingHelper.UCC128_Prefix;
			_barcodeFormat = ReceiptSettingHelper.BarcodeMode;
			_enableBarcodePrinting = ReceiptSettingHelper.BarcodePrintEnabled;
			_enablePricing = PricingHelper.PricingEnabled;
			if (ReceiptSettingHelper.LineItemEnabled)
			{
				_barcodetypelineitem =true;
			}
			else
			{
				_barcodetypelineitem = false;
			}

		}



		/// <summary>
		/// Cancel barcode setup changes and return to the previous form.
		/// </summary>
		public void Cancel()
		{
			Navigator.Navigate("previous");
		}

		private void InvalidPrefix()
		{
			// Create a hidden KioskMessageBox of which the DialogBase subclasses can register with.
			KioskMessageBox dlg = new KioskMessageBox();

			// Set the dialogs form visual properties.
			dlg.TopMost = true;
			dlg.BackgroundDatabaseKey = "Dialog.Background.Alert";
			dlg.MessageDatabaseKey = "FormBarcodeSetup.MsgInvalidPrefix";    
			dlg.LabelDatabaseKeys = "Common.OK";
			dlg.ButtonDatabaseKeys = "Dialog.Button.OK";               

			// Show the dialog.
			dlg.ShowDialog();        
		}
		#endregion
	}
}
