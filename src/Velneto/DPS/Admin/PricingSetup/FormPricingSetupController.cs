namespace Velneto.DPS.Admin.PricingSetup
{
	using System;
	using System.IO;
	using System.Xml;

	using Velneto.DPS.AppObjects;
	using Velneto.DPS.DPS900LabelServiceRemoting;
	using Velneto.PM.AppObjects;
	using Velneto.PM.GUIComponents;
	using Velneto.PM.SaveLoadSettings;
	using Velneto.RetailPlatform.Config;
	using Velneto.RetailPlatform.Logging;
    using Velneto.RetailPlatform.ReceiptPrinting;
	using Microsoft.ApplicationBlocks.UIProcess;
    using System.Drawing;

    /// <summary>
    /// Controller for the pricing setup form.
    /// </summary>
    internal class FormPricingSetupController : SetupKioskFormController, FormPricingSetup.IFormPricingSetupController
    {
        public FormPricingSetupController(Navigator navigator) 
			: base (navigator)
		{
			string sCurrencyChoices = PricingHelper.CurrencyChoices;
			_logger = new LoggingHelper("FormPricingSetupController");
			try
			{
				this._arrCurrencyNames		    = sCurrencyChoices.Split(',');
			}
			catch(Exception e)
			{
				_logger.LogErr("Unable to obtain currency choices. {0}", e.ToString());
			}

		}

	    #region IFormPricingSetupController Members

        /// <summary>
        /// Gets the currency name resource key.
        /// </summary>
        public string GetCurrencyNameKey()
		{
			string key = "Pricing\\Currencies\\" + Currency;
			return PricingHelper.GetCurrencyTextKey(key);
		}

        /// <summary>
        /// Checks whether or not the down arrow button should be enabled.
        /// </summary>
        /// <returns>true if the down arrow should be enabled.</returns>
        public bool DownArrowEnabled()
		{
			return !Currency.Equals(_arrCurrencyNames[_arrCurrencyNames.Length-1]);
		}

        /// <summary>
        /// Checks whether or not the up arrow should be enabled.
        /// </summary>
        /// <returns>true if the up arrow should be enabled.</returns>
        public bool UpArrowEnabled()
		{
			return !Currency.Equals(_arrCurrencyNames[0]);
		}

        /// <summary>
        /// Selects the previous currency.
        /// </summary>
        public void PrevCurrency() 
		{
			Currency = _arrCurrencyNames[FindCurrency()-1];
			_dirty = true;
		}

        /// <summary>
        /// Selects the next currency.
        /// </summary>
        public void NextCurrency()
		{
			Currency = _arrCurrencyNames[FindCurrency()+1];
			_dirty = true;
		}

        /// <summary>
        /// Gets a currency format sample.
        /// </summary>
        public string GetCurrencyFormatSample()
		{
			return PricingHelper.FormatAmount(CURRENCY_VALUE, Currency);
		}

        /// <summary>
        /// Gets and sets if the pricing is enabled or disabled.
        /// </summary>
        public bool PricingEnabled {
            get { return this._pricingEnabled; }
            set {
                this._pricingEnabled = value;
                this._dirty = true;
                if (!this._pricingEnabled) {
                    this._loadPricingData = false;
                }
            }
        }

        /// <summary>
        /// Saves the pricing setup data.
        /// </summary>
        public void SaveSettings() {
            bool ok = true;
            
            if (this._loadPricingData) {
                if (ok) {
                    ok = this.SavePricingData();
                }
            }
            if (ok) {
                PricingHelper.PricingEnabled = this._pricingEnabled;
                LabelMakerHelper.SetCurrency(this.GetLabelMakerCurrency(this._currency));
                LabelMakerHelper.IsUnitPriceEnabled = this._pricingEnabled;
                if (!this._pricingEnabled) {
                    ReceiptSettingHelper.LineItemEnabled = true;
                    ReceiptSettingHelper.OrderTotalEnabled = false;
                    LabelMakerHelper.OrderTotalBarcodeEnabled = false;
                    if (Velneto.PM.AppObjects.ReceiptSettingHelper.BarcodeMode == Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes.BarcodeFormat.EXTENDED) {
                        Velneto.PM.AppObjects.ReceiptSettingHelper.BarcodeMode = Velneto.RetailPlatform.ReceiptPrinting.BarcodeLineAttributes.BarcodeFormat.CODE128;
                        LabelMakerHelper.SetBarcode(BarCode.Code128, BarCodeExtension.UCC128);
                    }
                }

                bool bResult = Velneto.RetailPlatform.Config.Cfg.SetBool(this.pathRpLabelMakerWorker, this.valuePrintInvoiceLabel, this._pricingEnabled || ReceiptSettingHelper.BarcodePrintEnabled);
                if (!bResult)
                {
                    _logger.LogErr("Error enabling invoice. path=[{0}]. data=[{1}].", this.pathRpLabelMakerWorker+"\\"+this.valuePrintInvoiceLabel, this._pricingEnabled.ToString());
                }
                // Only update currency after saving load settings, otherwise, when invoice data printed it may show the wrong currency.
                PricingHelper.Currency = this.Currency;
                Navigator.Navigate("previous");
            }
        }

        /// <summary>
        /// Cancels any changes and sends the app back to the previous form.
        /// </summary>
        public void Cancel() {
            Navigator.Navigate("previous");
        }

		public void EnteringForm(FormPricingSetup form) 
		{
			this.Currency = null;
			this._thisForm = form;
			PricingHelper.ConvertUnits = false; // Don't convert units when setting up pricing.
			
			_dirty = _loadPricingData = false;
			_pricingEnabled = PricingHelper.PricingEnabled;
			this._prefix = ReceiptSettingHelper.UCC128_Prefix;

			// Loading pricing data set?
			if (this.State.Contains("loadPricing")) {
				this._dirty = _loadPricingData = _pricingEnabled = true;
				this._prefix = (string)this.State["prefix"];
			}
			this.State.Remove("loadPricing");
			this.State.Remove("prefix");
		}

		/// <summary>
		/// Indicates changes have been made that need to be saved.
		/// </summary>
		public bool ChangesMade
		{
			get { return _dirty; }
		}

		/// <summary>
		/// Loads pricing data from media.
		/// </summary>
        public void LoadPricingData() {
            this._loadPricingData = this._dirty = true;
            this.State["loadPricing"] = this._loadPricingData;
            this.State["prefix"] = this._prefix;
            this.Navigator.Navigate("loadPricingData");
        }
        
        public string UCC128Prefix
        {
            get { return this._prefix; }
            set 
            { 
                _prefix = value.ToString();
                _dirty = true;
            }
        }
        
		#endregion
		#region Private functions

		/// <summary>
		/// Gets and sets the selected currency.
		/// </summary>
		private string Currency {
			get {
				if (_currency == null) {
					_currency = PricingHelper.Currency;
				}
				return _currency;
			}
			set { _currency = value;}
		}

        /// <summary>
        /// Finds the currency in the currency list.
        /// </summary>
        /// <returns>0 if not found.</returns>
        private int FindCurrency() {
            for (int i = 0; i < _arrCurrencyNames.Length; i++) {
                if (_arrCurrencyNames[i].Equals(this.Currency)) {
                    return i;
                }
            }
            // If not found, use the first one.
            return 0;
        }		    

        /// <summary>
		/// Saves the pricing data to media.
		/// </summary>
        private bool SavePricingData()
		{
			bool bSucessful = false;

			_loadSettingsFolder					= Velneto.RetailPlatform.Config.PathAccessor.Qualify(_loadSettingsFolder);
            
            if (!this.LoadSettings(_loadSettingsFolder, _arrGroupsToLoad)) {
                _thisForm.Invoke(new DelegateMessageHandler(HandleLoadError));
			} else	{
				_thisForm.Invoke(new DelegateMessageHandler(HandleRestoreSuccess));
				bSucessful = true;
			}
			
			return bSucessful;
		}

		private bool LoadSettings(string dir, string[] groups) {
            bool result = true;
            // If the version.txt file is not there, something is wrong
            if (!File.Exists(Path.Combine(dir, "version.txt"))) {
                result = false;
                _logger.LogErr("No version.txt file exist in directory " + dir);
                // Check that all of the groups exist
            }
            for (int i = 0; (i < groups.Length) && (result != false); i++) {
                if (!Directory.Exists(Path.Combine(dir, groups[i]))) {
                    result = false;
                    _logger.LogErr("Group {0} does not exist at {1}.", groups[i], dir);
                    break;
                    
                }
            }
            
            if (result) {
                // Now load the settings
                XmlDocument doc   = null;
                doc               = SaveLoadSettingsMgr.Instance.LoadSettings(dir, groups, false, false, false);

                if (doc != null) {
                    _logger.LogErr("Problem loading settings.");
                    result            = false;
                }
            }
            
            return result;
        }		    
        
			    
        /// <summary>
        /// Converts a currency name into the DPS-900 constant.
        /// </summary>
        private Velneto.DPS.DPS900LabelServiceRemoting.Currency GetLabelMakerCurrency(string currency) {
            Velneto.DPS.DPS900LabelServiceRemoting.Currency ret = Velneto.DPS.DPS900LabelServiceRemoting.Currency.DOLLARS;
            switch (currency) {
                case "euros": ret = Velneto.DPS.DPS900LabelServiceRemoting.Currency.EUROS; break;
                case "pounds-sterling": ret = Velneto.DPS.DPS900LabelServiceRemoting.Currency.POUNDS_STERLING; break;
                case "units": ret = Velneto.DPS.DPS900LabelServiceRemoting.Currency.UNITS; break;
            }
            return ret;
        }
		#endregion
		#region UI functions

		private void HandleRestoreSuccess()
		{
			if (YesNoIsYes("FormPricingSetup.LoadPricingData.Confirm")) {
                _logger.LogInfo("HandleRestoreSuccess: Before Restart");
                ShutdownHelper.Restart();
                _logger.LogInfo("HandleRestoreSuccess: After Restart");
            } else {
				_logger.LogInfo("HandleRestoreSuccess: not doing a Restart");
			}
		}

		private void HandleLoadError()
		{
			KioskMessageBox msgBox					= new KioskMessageBox();
			msgBox.BackgroundDatabaseKey			= "Dialog.Background.Alert";
			msgBox.MessageDatabaseKey				= "FormPricingSetup.MsgLoadError";
			msgBox.LabelDatabaseKeys				= "Common.OK";
			msgBox.ButtonDatabaseKeys				= "Dialog.Button.OK";
			msgBox.TopMost							= true;
			msgBox.ShowDialog();
		}

		private bool YesNoIsYes(string tag)
		{
			KioskMessageBox alert				= new KioskMessageBox();
			alert.TextColor						= Color.White;
			alert.LabelDatabaseKeys				= "Dialog.Button.No,Dialog.Button.Yes";
			alert.ButtonDatabaseKeys			= "Dialog.Button.No,Dialog.Button.Yes";
			alert.BackgroundDatabaseKey			= "Dialog.Background.Question";
			alert.MessageDatabaseKey			= tag;
			alert.ShowDialog();

			return alert.ButtonPressed == 1;
		}

		private void InvalidPrefix() {
            KioskMessageBox msgBox					= new KioskMessageBox();
			msgBox.BackgroundDatabaseKey			= "Dialog.Background.Alert";
			msgBox.MessageDatabaseKey				= "FormBarcodeSetup.MsgInvalidPrefix";
			msgBox.LabelDatabaseKeys				= "Common.OK";
			msgBox.ButtonDatabaseKeys				= "Dialog.Button.OK";
			msgBox.TopMost							= true;
			msgBox.ShowDialog();
		}

		private delegate void DelegateMessageHandler();

		#endregion
		#region Private data members

		private bool _pricingEnabled = false;
        private bool _loadPricingData = false;
		private bool _dirty = false;
        private string[] _arrCurrencyNames;

		private string _currency;

		private FormPricingSetup _thisForm;

		private decimal CURRENCY_VALUE = new decimal(0, 0, 0, false, 2);

		private string _loadSettingsFolder		= "{system-base-root}\\Temp\\LoadSettings";
		private string[] _arrGroupsToLoad		= new string[] {"Pricing"};

		private string _prefix;

        private LoggingHelper _logger                    = null; 
		#endregion

        private string pathRpLabelMakerWorker = "RpLabelMakerWorker";
        private string valuePrintInvoiceLabel = "PrintInvoiceLabel";

    }
}
