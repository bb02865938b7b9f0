using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Instrumentation;
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Text;

namespace Velneto.RetailPlatform.Net2RetailServices
{
	public class DeviceRegistry
		:
		IDeviceRegistry
	{
		public DeviceRegistry_RegisterResponse Register(string submitterID, string countryCode, string deviceType)
		{
			Log.LogDebug("Entering Register (submitterID = \"{0}\") (countryCode = \"{1}\") (deviceType = \"{2}\")", submitterID, countryCode, deviceType);

			mSubmitterID = submitterID;
			mCountryCode = countryCode;
			mDeviceType = deviceType;
			DeviceRegistry_RegisterResponse result = DoRegister(false);

			Log.LogDebug("Leaving Register (result = {0})", result != null ? result.Result.ToString() : "null");
			return result;
		}

		public DeviceRegistry_RegisterResponse Reregister()
		{
			Log.LogDebug("Entering Reregister");
			DeviceRegistry_RegisterResponse result = DoRegister(true);
			Log.LogDebug("Leaving Reregister (result = {0})", result != null ? result.Result.ToString() : "null");
			return result;
		}

		public ResultCode ConfirmRegistration(string confirmationToken)
		{
			Log.LogDebug("Entering ConfirmRegistration (confirmationToken = \"{0}\")", confirmationToken);
			ResultCode result = DoConfirmRegistration(confirmationToken);
			Log.LogDebug("Leaving ConfirmRegistration (result = {0})", result);
			return result;
		}

		public ResultCode CancelRegistrationRequest()
		{
			Log.LogDebug("Entering CancelRegistrationRequest()");
			ResultCode result = ResultCode.SUCCESS;
			mSubmitterID = null;
			mCountryCode = null;
			mDeviceType = null;
			StoreAddress.Load(); // Used to clear the info from the variables cached form StoreAddress in DeviceRegistry_RegisterResponse.
			Log.LogDebug("Leaving CancelRegistrationRequest (result = {0})", result);
			return result;
		}

		public ResultCode Unregister(UnregisterReasonCode reasonCode, string reasonDetails)
		{
			Log.LogDebug("Entering Unregister (reasonCode = \"{0}\") (reasonDetails = \"{1}\")", reasonCode, reasonDetails);
			ResultCode result = DoUnregister(reasonCode, reasonDetails);
			Log.LogDebug("Leaving Unregister (result = {0})", result);
			return result;
		}

		public void DeviceHasBeenUnregistered()
		{
			Log.LogDebug("Entering DeviceHasBeenUnregistered");

			// Set the Net2Retail registered flag to false.
			try
			{
				Net2RetailConfigData cfg = new Net2RetailConfigData();
				cfg.IsRegistered = false;
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when setting IsRegistered to false");
			}

			// Stop the ProductCatalogUploader.
			try
			{
				ProductCatalogUploader.Stop();
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when stopping the ProductCatalogUploader");
			}

			// Clear the store address.
			try
			{
				StoreAddress.Clear();
				StoreAddress.Save();
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when clearing store address information");
			}

			// Clear the list of registered modules.
			try
			{
				ClearListOfRegisteredModules();
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when clearing list of registered modules");
			}

			// Remove the catalog from the software manifest.
			try
			{
				IProductCatalogDownloader downloader = new ProductCatalogDownloader();
				downloader.RemoveSoftwareManifestCatalogVersionEntry();
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when removing catalog from software manifest");
			}
			//clear configuration for OpenStack
			try
			{
				Cfg.SetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "Username", "");
				Cfg.SetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "Password", "");
				Cfg.SetString("Net2RetailDynamicSecure\\OpenStackAuthentication", "AuthenticationURL", "");
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Exception in DeviceRegistry.DeviceHasBeenUnregistered, when clearing OpenStack configuration information");
			}

			Log.LogDebug("Leaving DeviceHasBeenUnregistered");
		}

		#region Private functions
		private ResultCode DoConfirmRegistration(string confirmationToken)
		{
			ResultCode result = ResultCode.INTERNAL_ERROR;

			try
			{
				WebServiceRequest_ConfirmRegistration request = new WebServiceRequest_ConfirmRegistration(mSubmitterID, mCountryCode, confirmationToken);

				WebServiceRequestQueueManager.Instance.AddAndWait(request);
				result = request.Result;

				if (result == ResultCode.SUCCESS)
				{
					// Store the submitter ID, country code, and device type in the configuration repository.
					IdentityHelper.ConfiguredSubmitterID = mSubmitterID;
					IdentityHelper.ConfiguredCountryCode = mCountryCode;
					IdentityHelper.ConfiguredDeviceType = mDeviceType;

					// Get the latest store address, because the confirmation can correct errors in the original registration request's store address.
					StoreAddress.Save();

					// Clear the internal record of what software we may have registered and uploaded images for in the past.
					ClearListOfRegisteredModules();        // Starting from scratch on both.  This should never already be 
					ProductCatalogUploader.ClearHistory();  // empty, but do it regardless, as a correctness precaution.
				}
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Unexpected exception in DeviceRegistry.DoConfirmRegistration");
				result = ResultCode.INTERNAL_ERROR;
			}

			return result;
		}

		private DeviceRegistry_RegisterResponse DoRegister(bool bForced)
		{
			DeviceRegistry_RegisterResponse result = new DeviceRegistry_RegisterResponse();

			try
			{
				WebServiceRequest_Register request = new WebServiceRequest_Register(mSubmitterID, mCountryCode, mDeviceType, bForced);

				WebServiceRequestQueueManager.Instance.AddAndWait(request);
				result.Result = request.Result;

				if (request.Result == ResultCode.SUCCESS)
				{
					// Ask the downloader to send an immediate QUERY_CATALOG_CHANGES so that we get and install
					// a replacement catalog if the registration is associated with a different catalog than what we have
					// for the current registration (the current registration may be null so we may have nothing installed). 
					IProductCatalogDownloader downloader = new ProductCatalogDownloader();
					downloader.ForceCatalogUpdate(true);

					// Store values returned from web service
					result.RetailerId = request.RetailerId;
					result.StoreId = request.StoreId;
					result.ConfirmationToken = request.ConfirmationToken;
					result.Address1 = request.Address1;
					result.Address2 = request.Address2;
					result.Address3 = request.Address3;
					result.City = request.City;
					result.StateProvince = request.StateProvince;
					result.PostalCode = request.PostalCode;
					result.Country = request.Country;

					StoreAddress.Update(result);

					// Dump address to log
					StringBuilder sb = new StringBuilder();
					sb.Append("RetailerID = \"");
					sb.Append(result.RetailerId != null ? result.RetailerId : "");
					sb.Append("\"\r\n");
					sb.Append("RetailerStoreID = \"");
					sb.Append(result.StoreId != null ? result.StoreId : "");
					sb.Append("\"\r\n");
					sb.Append("ConfirmationToken = \"");
					sb.Append(result.ConfirmationToken != null ? result.ConfirmationToken : "");
					sb.Append("\"\r\n");
					sb.Append("Address1 = \"");
					sb.Append(result.Address1 != null ? result.Address1 : "");
					sb.Append("\"\r\n");
					sb.Append("Address2 = \"");
					sb.Append(result.Address2 != null ? result.Address2 : "");
					sb.Append("\"\r\n");
					sb.Append("Address3 = \"");
					sb.Append(result.Address3 != null ? result.Address3 : "");
					sb.Append("\"\r\n");
					sb.Append("City = \"");
					sb.Append(result.City != null ? result.City : "");
					sb.Append("\"\r\n");
					sb.Append("State = \"");
					sb.Append(result.StateProvince != null ? result.StateProvince : "");
					sb.Append("\"\r\n");
					sb.Append("ZipCode = \"");
					sb.Append(result.PostalCode != null ? result.PostalCode : "");
					sb.Append("\"\r\n");
					sb.Append("Country = \"");
					sb.Append(result.Country != null ? result.Country : "");
					sb.Append("\"");
					Log.LogXmlInfo(sb.ToString());
				}
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Unexpected exception in DeviceRegistry.DoRegister");
				result.Result = ResultCode.INTERNAL_ERROR;
			}

			return result;
		}

		private ResultCode DoUnregister(UnregisterReasonCode reasonCode, string reasonDetails)
		{
			ResultCode result = ResultCode.INTERNAL_ERROR;

			try
			{
				// Get configured values for registered device
				string submitterID = IdentityHelper.ConfiguredSubmitterID;
				string countryCode = IdentityHelper.ConfiguredCountryCode;

				// Convert reasonCode from the constant format C# code uses to the format we need to send in the request.
				string reasonCodeString = UnregisterReasonCodeToString(reasonCode);

				if (submitterID == "")
				{
					Log.LogErr("No configured value for submitterID -- was this system ever successfully registered");
					return ResultCode.MISSING_CONFIGURATION_DATA;
				}

				if (countryCode == "")
				{
					Log.LogErr("No configured value for countryCode -- was this system ever successfully registered");
					return ResultCode.MISSING_CONFIGURATION_DATA;
				}

				// Unrecognized reasonCode?
				if (reasonCodeString == "")
				{
					// Shouldn't happen in managed code, but note it anyway.
					Log.LogErr("Unrecognized UnregisterReasonCode: {0}", reasonCode);
					return ResultCode.UNRECOGNIZED_REASON_CODE;
				}

				WebServiceRequest_Unregister request = new WebServiceRequest_Unregister(submitterID, countryCode, reasonCodeString, reasonDetails);

				WebServiceRequestQueueManager.Instance.AddAndWait(request);
				result = request.Result;

				if (result == ResultCode.SUCCESS)
				{
					DeviceHasBeenUnregistered();
				}
			}
			catch (Exception ex)
			{
				Log.LogException(ex, "Unexpected exception in DeviceRegistry.DoUnregister");
				result = ResultCode.INTERNAL_ERROR;
			}

			return result;
		}

		internal static string UnregisterReasonCodeToString(UnregisterReasonCode reasonCode)
		{
			switch (reasonCode)
			{
				case UnregisterReasonCode.UNREG_UNK:
					return "UNREG_UNK";
				default:
					break;
			}

			return "";
		}

		private void ClearListOfRegisteredModules()
		{
			lock (N2RCfg.LockObject)
			{
				List<string> ids = new List<string>(N2RCfg.GetRegisteredModules());

				foreach (string id in ids)
				{
					N2RCfg.RemoveModuleFromRegisteredList(id);
				}

				// Clear out any remaining things in the Device Registry section of the dynamic data.
				N2RCfg.ClearDynamicInformation();
			}
		}

		/// <summary>
		/// Used for unit testing
		/// </summary>
		/// <param name="stub">trace helper stub</param>
		public void SetTraceLoggingStubForUnitTesting(ITraceLoggingHelper stub)
		{
			mLog = stub;
		}

		/// <summary>
		/// Used for unit testing.
		/// </summary>
		public void SetN2RCfgStubForUnitTesting(Net2RetailConfigData n2rCfg)
		{
			mN2RCfg = n2rCfg;
		}

		/// <summary>
		/// Used for unit testing
		/// </summary>
		/// <param name="productCatalogUploader">the product catalog uploader</param>
		public void SetProductCatalogUploaderForUnitTesting(IProductCatalogUploader productCatalogUploader)
		{
			mProductCatalogUploader = productCatalogUploader;
		}
		#endregion

		#region Private Properties
		private ITraceLoggingHelper Log
		{
			get
			{
				if (mLog == null)
				{
					mLog = new Logger("DeviceRegistry:");
				}

				return mLog;
			}
		}

		private Net2RetailConfigData N2RCfg
		{
			get
			{
				if (mN2RCfg == null)
				{
					mN2RCfg = new Net2RetailConfigData();
				}

				return mN2RCfg;
			}
		}

		private IProductCatalogUploader ProductCatalogUploader
		{
			get
			{
				if (mProductCatalogUploader == null)
				{
					mProductCatalogUploader = Net2RetailServices.ProductCatalogUploader.Instance;
				}

				return mProductCatalogUploader;
			}
		}
		#endregion

		#region Private data
		private string mSubmitterID;

		private string mCountryCode;

		private string mDeviceType;


		/// <summary>
		/// Non-null only if calling functions that use it
		/// </summary>
		private ITraceLoggingHelper mLog;

		private Net2RetailConfigData mN2RCfg;

		private IProductCatalogUploader mProductCatalogUploader;
		#endregion
	}
}
