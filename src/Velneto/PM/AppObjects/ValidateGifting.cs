/*
 * Reports connection and registration state through an EIAHelper that is built on the first ping
 * or TestConnection and then reused. Building it loads the K number and country code from the
 * retailer settings. ping asks the helper to test its connection, while TestConnection reports
 * whether the helper is registered. If the helper cannot be constructed, both return false and the
 * next call tries again.
 */
using System;

// Logging
using Velneto.RetailPlatform.Logging;

using Velneto.RetailPlatform.LabMgr;

namespace Velneto.PM.AppObjects
{
	class ValidateGifting : INetWorkHCCommunication
	{
		#region Private Members

		private EIAHelper helper = null;

		#endregion

		#region Internal Properties

		private static LoggingHelper _logger = null;
		internal static LoggingHelper Logger
		{
			get
			{
				if (_logger == null)
				{
					_logger = new LoggingHelper("ValidateGifting");
				}
				return _logger;
			}
		}
		#endregion

		#region Constructors
		public ValidateGifting()
		{
		}
		#endregion

		#region Public Methods
		public bool ping(string value)
		{
			if (helper == null)
			{
				this.makeHelper();
			}

			if (helper == null)
			{
				return false;
			}
			return helper.TestConnection();
		}


		public bool TestConnection(string value)
		{
			if (helper == null)
			{
				this.makeHelper();
			}

			if (helper == null)
			{
				return false;
			}
			return helper.IsRegistered;
		}

		public bool ShouldShowOnNHC()
		{
			return true;
		}
		#endregion

		#region Protected Methods
		protected void makeHelper()
		{
			try
			{
				helper = new EIAHelper();
			}
			catch (Exception e)
			{
				Logger.LogErr("ValidateGifting::makeHelper Exception thrown" + e.ToString());
				return;
			}

			// Setter failures are swallowed and any error flag on the helper is cleared, so a
			// rejected K number or country code does not stop the helper from being kept and used.
			try
			{
				helper.KNumber = ValidateKNumber(this.SystemKNumber);
			}
			catch (Exception)
			{
				if (helper.IsError)
				{
					helper.ClearError();
				}
			}

			try
			{
				helper.CountryCode = this.SystemCountryCode;
			}
			catch (Exception)
			{
				if (helper.IsError)
				{
					helper.ClearError();
				}
			}

		}

		private string ValidateKNumber(string kNumber)
		{
			if (kNumber != null)
			{
				string sKNumberOut = "";
				string sRawKNum = kNumber;
				// Strips every K and hyphen, then left-pads with zeros to eight characters; e.g.
				// K123-45 gives 12345 and then 00012345. Longer results are not truncated.
				sRawKNum = sRawKNum.Replace("K", "");
				sRawKNum = sRawKNum.Replace("-", "");
				sKNumberOut = sRawKNum.PadLeft(8, '0');
				return sKNumberOut;
			}

			return kNumber;
		}
		#endregion

		#region Private Properties
		private string SystemCountryCode
		{
			get
			{
				return GetRetailerInfoValue("CountryCode");
			}
		}

		private string SystemKNumber
		{
			get
			{
				return GetRetailerInfoValue("Knumber");
			}
		}


		private string GetRetailerInfoValue(string keyName)
		{
			string outStr = "";
			// The first setting whose KeyName matches exactly wins; a key that is absent yields an
			// empty string, not null.
			foreach (RetailerSettings.RetailerSettingsDefinition item in RetailerSettings.Available)
			{
				if (item.KeyName == keyName)
				{
					outStr = item.KeyValue;
					break;
				}
			}
			return outStr;
		}
		#endregion
	}
}
