/*
 * Drives the routing tier setup form by wrapping one EIAHelper, which EnteringForm creates and
 * fills from retailer settings and configuration. EnteringForm must run first, because the other
 * members read _eiaHelper. The connection test and each registration step hand the helper and a
 * CommandType to an EIAConnectionThread. They then block on the status dialog's ShowDialog while
 * that thread works, and read the helper's error state to choose which message to show. After a
 * successful registration the gifting column, the catalog destination and the PhotoGifting enabler
 * are switched on. SaveAllData writes the server location back and saves the settings groups.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.DPS.AppObjects;
using Velneto.DPS.Admin;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.PM.CatalogSupport;
using Velneto.PM.CommonForms;
using Velneto.PM.EnablerManagement;
using Velneto.RetailPlatform.ExternalInterfaceAgent;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Config;


namespace Velneto.DPS.Admin.PhotoGifting
{
	#region Routing Tier registration controller

	/// <summary>
	/// Controller for the routing tier setup form.
	/// </summary>
	internal class FormSetupRoutingTierController : SetupKioskFormController, FormSetupRoutingTier.IController
	{

		private LoggingHelper _logger;

		//
		// Private attributes
		//
		private EIAHelper _eiaHelper;
		private string _serverLocation;

	   
		private string _storeName = "";
		private string _storeNumber = "";
		private string _storeAddress1 = "";
		private string _storeAddress2 = "";
		private string _storeAddress3 = "";
		private string _storeCity = "";
		private string _storeState = "";
		private string _storeZip = "";
		private string _errorTag = "";

		//
		// Construction
		//
		public FormSetupRoutingTierController(Navigator navigator) : base(navigator)
		{
			_logger = new LoggingHelper("FormSetupRoutingTierController");
		}


		/// <summary>
		/// Instantiate Routing Tier connection service object.
		/// </summary>
		public void EnteringForm()
		{
			// Open EIA
			try
			{
				// If construction throws, the method returns at once, none of the later steps run,
				// and _eiaHelper stays unset.
				_eiaHelper = new EIAHelper();
			}
			catch (Exception ex)
			{
				// handle error
				_logger.LogErr("Error Instantiating EIAHelper", ex.ToString());
				return;
			}

			// Set KNumber
			try
			{
				// A failure here is shown to the user only when the helper has flagged an error.
				// Otherwise it is swallowed and the next block still runs.
				_eiaHelper.KNumber = ValidateKNumber(this.SystemKNumber);
			}
			catch (Exception)
			{
				if (_eiaHelper.IsError)
				{
					string errorString = MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
					WarningDialog(errorString);
					_eiaHelper.ClearError();
				}
			}

			// Set CountryCode
			try
			{
				// The three codes share one try block, so a throw on the first one skips the other
				// two.
				_eiaHelper.CountryCode = SystemCountryCode;

				//set DeviceCountryCode2
				_eiaHelper.DeviceCountryCode2 = SystemCountryCode2;

				//set DeviceLanguageCode2
				_eiaHelper.DeviceLanguageCode2 = SystemLanguageCode2;
			}
			catch (Exception)
			{
				if (_eiaHelper.IsError)
				{
					string errorString = MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
					WarningDialog(errorString);
					_eiaHelper.ClearError();
				}
			}


			// Set ServerLocation and LocalStoreInformation
			try
			{
				_serverLocation = _eiaHelper.ServerLocation;
				//If store is registered
				if (IsRegistered && _eiaHelper.LocalStoreInfo != null)
				{
					// Store fields are copied only for a registered kiosk whose local store info
					// is loaded. Otherwise they keep their empty defaults.
					_storeName = _eiaHelper.LocalStoreInfo.StoreName;
					_storeNumber = _eiaHelper.LocalStoreInfo.StoreNumber;
					_storeAddress1 = _eiaHelper.LocalStoreInfo.StoreAddr1;
					_storeAddress2 = _eiaHelper.LocalStoreInfo.StoreAddr2;
					_storeAddress3 = _eiaHelper.LocalStoreInfo.StoreAddr3;
					_storeCity = _eiaHelper.LocalStoreInfo.StoreCity;
					_storeState = _eiaHelper.LocalStoreInfo.StoreState;
					_storeZip = _eiaHelper.LocalStoreInfo.StoreZip;
				}
			}
			catch (Exception e3)
			{
				_logger.LogErr("Error in Loading Data from EIAHelper", e3.ToString());
			}
		}

		public string ServerLocation
		{
			get { return _serverLocation; }
			set { _serverLocation = value; }
		}


		public string KNumber
		{
			get
			{
				if (_eiaHelper.KNumber == null || _eiaHelper.KNumber == "00000000")
				{
					return null;
				}
				return _eiaHelper.KNumber;
			}
		}

		public string CountryCode
		{
			get { return _eiaHelper.CountryCode; }
		}

		public bool IsRegistered
		{
			get { return _eiaHelper.IsRegistered; }
		}

		public string StoreInformation
		{
			get
			{
				if (_eiaHelper.LocalStoreInfo == null)
				{
					return null;
				}

				return _eiaHelper.LocalStoreInfo.FormatedInformation;
			}
		}

		public string RegistrationInfo
		{
			get
			{
				if (_eiaHelper.RegistrationInfo == null)
				{
					return null;
				}
				return _eiaHelper.RegistrationInfo.FormatedInformation;
			}
		}

		public string OrderServiceURL
		{
			get 
			{
				string url = null;

				// The REST flag takes precedence over the store's order location. If neither
				// applies, the result is null.
				if (_eiaHelper.UseOrderService2REST) 
				{
					url = _eiaHelper.OrderService2RESTURL;
				}
				else if (_eiaHelper.LocalStoreInfo != null)
				{
					url = _eiaHelper.LocalStoreInfo.OrderLocation;
				}

				return url;
			}
		}

		public string StorageServiceURL
		{
			get
			{
				if (_eiaHelper.LocalStoreInfo == null)
				{
					return null;
				}

				return _eiaHelper.LocalStoreInfo.StorageLocation;
			}
		}

		public bool StorageServiceURLVisible
		{
			// since OrderService2REST is considered as all combined together, storage location is not needed.
			get { return !_eiaHelper.UseOrderService2REST; }
		}

		/// <summary>
		/// Return the second Country Code (which is 2 character)
		/// </summary>
		private string SystemCountryCode2
		{
			get
			{
				// Looks up the retailer country code under the CountryCodeMap configuration entry.
				return Cfg.GetString("CountryCodeMap", SystemCountryCode);
			}
		}

		/// <summary>
		/// Return the second Language Code
		/// </summary>
		private string SystemLanguageCode2
		{
			get
			{
				return EIAHelper.PrimaryCultureCodePrefix; 
			}
		}


		/// <summary>
		/// Only BeginRegisterKiosk sets this, when it fails. It holds the tag shown in that warning
		/// and stays empty until then.
		/// </summary>
		public string ErrorTag
		{
			get { return _errorTag; }
		}


		public void TestConnection(FormNetworkTestConnectionDialog statusDialog)
		{
			// This converts synchronized operation to asynchronized
			EIAConnectionThread thread = new EIAConnectionThread(statusDialog);
			thread.EIAHelperObj = _eiaHelper;
			thread.CmdType = CommandType.TEST_CONNECTION;
			// The thread starts before ShowDialog, which blocks this UI thread until the worker
			// thread or the user closes the dialog.
			thread.Start();
			// A warning appears only when the dialog closed with OK and the helper holds an error.
			// The helper's error text is substituted into the TestConnectionError template, and
			// the error is then cleared so the next operation starts without it.
			if (statusDialog.ShowDialog() == DialogResult.OK && _eiaHelper.IsError)
			{
				string message = MediaSupport.Instance.GetTextStringSubst(
					"FormSetupRoutingTier.TestConnectionError",
					new string[1] {
							MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag)
					 }
					);
				WarningDialog(message);
				_eiaHelper.ClearError();
			}
		}

		public bool BeginRegisterKiosk(FormNetworkTestConnectionDialog statusDialog)
		{
			// This converts synchronized operation to asynchronized
			EIAConnectionThread thread = new EIAConnectionThread(statusDialog);
			thread.EIAHelperObj = _eiaHelper;
			thread.CmdType = CommandType.BEGIN_REGISTER;
			thread.Start();

			DialogResult res = statusDialog.ShowDialog();
			// There are three outcomes. OK with no error succeeds, and any helper error shows a
			// warning and returns false. A dialog closed some other way with no error still
			// returns true.
			if (res == DialogResult.OK && !InErrorState)
			{
				return true;
			}
			else if (InErrorState)
			{
				// When there is no registration info and the error is not ServiceError, a generic
				// no-store tag replaces the helper's own tag.
				if (RegistrationInfo == null && _eiaHelper.LastError != EIAError.ServiceError)
				{
					_errorTag = "FormSetupRoutingTier.NoStoreInfoAvailable";
				}
				else
				{
					_errorTag = _eiaHelper.LastErrorTag;
				}
				// The chosen tag stays in _errorTag, where the form can read it through ErrorTag.
				WarningDialog(_errorTag);
				return false;
			}
			// keep showing until get FinishRegister
			return true;
		}

		/// <summary>
		///  Called to actually register the kiosk
		/// </summary>
		public bool RegisterKiosk(FormNetworkTestConnectionDialog statusDialog)
		{
			// Clears any earlier error so that InErrorState below reflects only this registration
			// attempt.
			_eiaHelper.ClearError();

			bool status = false;
			// This converts synchronized operation to asynchronized
			EIAConnectionThread thread = new EIAConnectionThread(statusDialog);
			thread.EIAHelperObj = _eiaHelper;
			thread.CmdType = CommandType.FINISH_REGISTER;
			thread.Start();

			DialogResult res = statusDialog.ShowDialog();

			_logger.LogInfo("Leaving Network Connection Dialog.  InErrorState=" + InErrorState.ToString() +
				"LastError=" + _eiaHelper.LastErrorTag);

			if (res == DialogResult.OK && !InErrorState)
			{
				InfoDialog("FormSetupRoutingTier.RegistrationSuccessful");
				status = true;
			}
			else if (InErrorState && 
				_eiaHelper.LastError == EIAError.AccountRegistered)
			{
				// An already registered account is handled separately from a plain failure: the
				// user is asked whether to re-register. Only button index 1 (OK) starts a
				// REREGISTER run on the same dialog, whose status the new thread's constructor
				// resets. Cancel returns false with no warning.
				string registerInfo = MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
				if ( ProceedWithRegistrationDialog(registerInfo, true) )
				{
					thread = new EIAConnectionThread(statusDialog);
					thread.EIAHelperObj = _eiaHelper;
					thread.CmdType = CommandType.REREGISTER;
					thread.Start();

					res = statusDialog.ShowDialog();
					if (res == DialogResult.OK && !InErrorState)
					{
						InfoDialog("FormSetupRoutingTier.RegistrationSuccessful");
						status = true;
					}
					else
					{
						WarningDialog("FormSetupRoutingTier.RegistrationFailure");
					}
				}
			}
			else
			{
				WarningDialog("FormSetupRoutingTier.RegistrationFailure");
				_logger.LogErr("InErrorState=" + InErrorState.ToString() + " LastError=" + _eiaHelper.LastError.ToString());
			}

			// Modify the Photo Gifting column
			if (status)
			{
				// These follow-up settings run only after success. A throw from any of them is
				// logged, and the method still returns true.
				try
				{
					FulfillmentStepHelper helper = new FulfillmentStepHelper();
					helper.SetEnabledForColumn("Gifting", true);

					// Update the "Fulfillment Destination" and Fulfillment Delivery Summary
					CatalogManager.UpdateEiaGiftingDestination();

					//  Since the Order Gifting Choice propery might have been updated we need to refresh the App Database Cache
					EnablerManager.EnableThis("PhotoGifting");
				}
				catch (Exception ex)
				{
					_logger.LogErr("RegisterKiosk failed to SetEnabledForColumn:" + ex.ToString());
				}
			}

			return status;
		}


		/// <summary>
		///  Save the server location and all settings groups
		/// </summary>
		public void	SaveAllData()
		{
			// Errors are cleared first, so any error seen next comes from assigning
			// ServerLocation. The settings groups are saved whether or not that assignment failed.
			_eiaHelper.ClearError();

			_eiaHelper.ServerLocation = _serverLocation;

			if (_eiaHelper.IsError)
			{
                string error = MediaSupport.Instance.GetTextString(_eiaHelper.LastErrorTag);
                WarningDialog(error);
				_eiaHelper.ClearError();
			}

			// also save all settings grou
			SaveSettingsGroups();

		}

		/// <summary>
		/// Save settings groups
		/// </summary>
        public void SaveSettingsGroups()
		{
			// also save all settings grou
			try
			{
				// Any exception is logged and not rethrown, so callers never see a failure from
				// this step.
				_eiaHelper.SaveSettingsGroups();
			}
			catch (Exception ex)
			{
				_logger.LogErr("SaveSettingsGroups error: ", ex.ToString());
			}

		}






		/// <summary>
		/// Return InError state based on last error
		/// </summary>
		public bool InErrorState
		{
			// Reads the helper's current error flag, which stays set until ClearError is called.
			get { return _eiaHelper.IsError; }
		}

		/// <summary>
		/// Get KioskID from retailer info
		/// </summary>
		private string SystemKNumber
		{
			get { return GetRetailerInfoValue("Knumber"); }
		}

		/// <summary>
		/// Get RetailerInfo Values
		/// </summary>
		/// <param name="keyName"></param>
		/// <returns></returns>
		private string GetRetailerInfoValue(string keyName)
		{
			string keyValue = "";

			// Scans RetailerSettings.Available in order and takes the first definition whose
			// KeyName matches exactly, case included. A missing key yields an empty string.
			foreach (RetailerSettings.RetailerSettingsDefinition def in RetailerSettings.Available)
			{
				if (def.KeyName == keyName)
				{
					keyValue = def.KeyValue;
					break;
				}
			}

			return keyValue;
		}

		private string ValidateKNumber(string kNumber)
		{
			// Strips every uppercase K and hyphen, then left-pads the result with zeros to eight
			// characters. For example, "K123-45" becomes "12345" and then "00012345". Longer
			// values are not truncated, a lowercase k is kept, and null passes through unchanged.
			if (kNumber != null)
			{
				string actualKNumber = "";
				string newKNumber = kNumber;
				newKNumber = newKNumber.Replace("K", "");
				newKNumber = newKNumber.Replace("-", "");
				actualKNumber = newKNumber.PadLeft(8, '0');
				return actualKNumber;
			}
			else
				return kNumber;
		}


		/// <summary>
		/// Get CountryCode from retailer info
		/// </summary>
		private string SystemCountryCode
		{
			get { return GetRetailerInfoValue("CountryCode"); }
		}

		/// <summary>
		/// Display info dialog
		/// </summary>
		/// <param name="tag">tag</param>
		private void InfoDialog(string tag)
		{
			DisplayDialog(tag, "Dialog.Background.Info");
		}

		/// <summary>
		/// Display warning dialog
		/// </summary>
		/// <param name="tag">tag</param>
		private void WarningDialog(string tag)
		{
			DisplayDialog(tag, "Dialog.Background.Alert");
		}

		/// <summary>
		/// Display dialog
		/// </summary>
		/// <param name="tag">tag</param>
		/// <param name="background">background</param>
		private void DisplayDialog(string tag, string background)
		{
			// Shows a modal message box with a single OK button. The tag is the message key, and
			// the background key selects the box's style.
			KioskMessageBox msgBox = null;
			msgBox = new KioskMessageBox();

			msgBox.TextColor = Color.White;
			msgBox.LabelDatabaseKeys = "Common.OK";
			msgBox.ButtonDatabaseKeys = "Common.SmallDone";
			msgBox.MessageDatabaseKey = tag;
			msgBox.BackgroundDatabaseKey = background;
			msgBox.ShowDialog();
		}
		public bool ProceedWithRegistrationDialog(string message,
			bool reregister)
		{
			return ProceedWithRegistrationDialog(message, reregister, false);
		}

        ///<summary>
		/// ProceedWithRegistrationDialog
		/// </summary>
		///<param name="message">message</param>
		///<param name="reregister">true to display reregister </param>
		///<param name="needsLargerDialog">true to display a larger dialog </param>
		///<returns>true to proceed</returns>
		public bool ProceedWithRegistrationDialog(string message, 
			bool reregister, 
			bool needsLargerDialog)
		{
			bool registerKiosk = true;

			KioskMessageBox msgBox = new KioskMessageBox();
			msgBox.TextColor = Color.White;
			msgBox.AllowLabelToExpand = true;

			// Labels and buttons are comma-separated lists read in order. Index 0 is Cancel with
			// the No button, and index 1 is Register or ReRegister with the OK button.
			if (reregister)
			{
				msgBox.LabelDatabaseKeys = "Common.Cancel,FormSetupRoutingTier.ReRegister" ;
			}
			else
			{
				msgBox.LabelDatabaseKeys = "Common.Cancel,FormSetupRoutingTier.Register" ;
			}
			msgBox.ButtonDatabaseKeys = "Dialog.Button.No,Dialog.Button.OK" ;
			msgBox.MessageDatabaseKey = message ;
		   
			msgBox.BackgroundDatabaseKey = "Dialog.Background.Question" ;
			msgBox.ShowDialog();
			// Only the second button counts as consent, so any other ButtonPressed value returns
			// false.
			registerKiosk = msgBox.ButtonPressed == 1;
			return registerKiosk;
		}


	}
	#endregion
}
