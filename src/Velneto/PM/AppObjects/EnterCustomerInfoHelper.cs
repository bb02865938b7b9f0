/*
 * Reads per-field length limits and stored field values for a customer information entry screen
 * from configuration through the shared Cfg helper. One instance is exposed through Instance, and
 * it holds no state beyond constant section and key names, so each property getter queries Cfg on
 * every access. The limit properties read integers from one subsection per field. The phone digit
 * limits read the phone subsection. The Value properties read and write strings directly in the
 * parent section.
 */
using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	///This class manages settings for the Enter Customer Info screen in Angkor Print Kiosk Software.
	/// </summary>
	/// 	
	public sealed class EnterCustomerInfoHelper
	{
		/// <summary>
		/// Created once when the type is first initialised; the private constructor below keeps
		/// other code from making further instances.
		/// </summary>
		private static readonly EnterCustomerInfoHelper _instance = new EnterCustomerInfoHelper();

		public static EnterCustomerInfoHelper Instance 
		{
			get 
			{
				return _instance;
			}
		}
		private const string EnterCustomerInfoSettingsKey = "EnterCustomerInfoSettings";
		/// <summary>
		/// Ends in a backslash so a field name can be appended: with keysName[0] the section
		/// becomes EnterCustomerInfoSettings\CharacterLengthSettings\FirstName.
		/// </summary>
		private const string EnterCustomerInfoPrivateKey = EnterCustomerInfoSettingsKey + "\\CharacterLengthSettings\\";
		private const string nameValueString = "Value";//values to be saved on the screen
		/// <summary>
		/// Every property below picks its field by a fixed index into this array, from 0 for the
		/// first name to 8 for email. Inserting or reordering entries changes which field each
		/// property reads and writes.
		/// </summary>
		private string[] keysName = new string[] {"FirstName", "LastName", "StreetAddress1", "StreetAddress2", 
            "City", "State", "PostalCode", "PhoneNumber", "EmailAddress"};// keys in all information
		private const string keyMinName = "MinCharacters";
		private const string keyMaxName = "MaxCharacters";
		/// <summary>
		/// These are the fallbacks when a limit is not configured: 1 for minimums and 20 for
		/// maximums. The phone digit limits reuse them.
		/// </summary>
		private const int iMinCharaters = 1;
		private const int iMaxCharaters = 20;       
		/// <summary>
		/// Fallback returned by the Value getters when their key is absent.
		/// </summary>
		private const string DefaultValue = "";		// nothing read from temp.ini

		private EnterCustomerInfoHelper()
		{                   
		}

		/// <summary>
		/// Reads MinCharacters from the FirstName subsection and falls back to 1. The other Min
		/// properties follow the same pattern with their own index.
		/// </summary>
		public int CustInfoFirstNameMinChars
		{
			get
			{				
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[0], keyMinName, iMinCharaters);
            }
		}

		public int CustInfoLastNameMinChars
		{
			get
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[1], keyMinName, iMinCharaters);
            }
									  
		}
		public int CustInfoStreet1MinChars 
		{
			get 
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[2], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoStreet2MinChars 
		{
			get 
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[3], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoCityMinChars 
		{
			get 
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[4], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoStateMinChars 
		{
			get 
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[5], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoZipMinChars 
		{
			get 
			{				
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[6], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoPhoneMinChars
		{
			get
			{				
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[7], keyMinName, iMinCharaters);
            }
		}
		public int CustInfoEmailMinChars
		{
			get
			{
                return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[8], keyMinName, iMinCharaters);
			}
		}
					     
		/// <summary>
		/// The Max properties mirror the Min ones: they read MaxCharacters from the same per-field
		/// subsection and fall back to 20 when it is unset.
		/// </summary>
		public int CustInfoFirstNameMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[0], keyMaxName, iMaxCharaters);
			}
		}
		
		public int CustInfoLastNameMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[1], keyMaxName, iMaxCharaters);
			}			
		}
		public int CustInfoStreet1MaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[2], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoStreet2MaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[3], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoCityMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[4], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoStateMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[5], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoZipMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[6], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoPhoneMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[7], keyMaxName, iMaxCharaters);
			}
		}
		public int CustInfoEmailMaxChars
		{
			get
			{
				return Cfg.GetInt(EnterCustomerInfoPrivateKey + keysName[8], keyMaxName, iMaxCharaters);
			}
		}

		// Variable phone number verification

		private const string EnterCustomerInfoPhoneNumberKey = EnterCustomerInfoSettingsKey + "\\CharacterLengthSettings\\PhoneNumber";

		public int CustInfoPhoneMinDigits
		{
			get
			{
				// This is the same PhoneNumber subsection that CustInfoPhoneMinChars reaches
				// through keysName[7], so the character and digit limits for the phone sit side by
				// side there. The path has no trailing backslash because nothing is appended to
				// it.
				return Cfg.GetInt(EnterCustomerInfoPhoneNumberKey, "MinDigits", iMinCharaters);
			}
		}
		public int CustInfoPhoneMaxDigits
		{
			get
			{
				// The digit maximum falls back to 20, like the character maximums.
				return Cfg.GetInt(EnterCustomerInfoPhoneNumberKey, "MaxDigits", iMaxCharaters);
			}
		}
		
		// From here down, these methods only manage third party data from a repeater site
		// It is not used by software
		#region third party values
		public string CustInfoFirstNameValue
		{
			get
			{
				// Value properties keep one string per field directly in the
				// EnterCustomerInfoSettings section, keyed by the bare field name, not in the
				// CharacterLengthSettings subsections that hold the limits.
				return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[0], DefaultValue);
			}
			set
			{
				// Writes straight through to configuration; the value is not checked against the
				// length limits above.
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[0], value);
			}
		}

		public string CustInfoLastNameValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[1], DefaultValue);
            }
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[1], value);
            }
		}
		public string CustInfoStreet1Value
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[2], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[2], value);
			}
		}
		public string CustInfoStreet2Value
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[3], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[3], value);
			}
		}
		public string CustInfoCityValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[4], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[4], value);
			}
		}
		public string CustInfoStateValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[5], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[5], value);
			}
		}
		public string CustInfoZipValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[6], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[6], value);
			}
		}

		public string CustInfoPhoneValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[7], DefaultValue);
			} 
			set
			{
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[7], value);
			}
		}
		public string CustInfoEmailValue
		{
			get
			{
                return Cfg.GetString(EnterCustomerInfoSettingsKey, keysName[8], DefaultValue);
			} 
			set
			{
				// Email uses index 8, the last of the nine entries in keysName.
				Cfg.SetString(EnterCustomerInfoSettingsKey, keysName[8], value);
			}
		}		
        #endregion
	}
}
