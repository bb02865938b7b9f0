using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.BusinessObjects;

namespace Velneto.RetailPlatform.ISIOrderConverter
{
	// Provides name mapping from incoming component name to output workflow name.
	public class NameMap
	{
		// Needed to translate currently configured system language to a language code
		static private string SystemLanguages = @"Net2RetailStatic\TranslationLanguageIdMap\SystemLanguages";
		static private string FulfillmentLanguageKey = @"FulfillmentLanguageKey\Language";
		static private string FulfillmentLanguageLookupDefaultKeyName = @"Localization\Language";
		static private string FulfillmentLanguageLookupDefaultValueName = @"Primary Language";

		// Constructor
		public NameMap( string vendorID, string applicationName, string clientSpecifiedOriginator, bool strict,
							IBOFactory boFactory, LoggingHelper log )
		{
			// Get configured originator
			mConfiguredOriginator = Velneto.RetailPlatform.Config.Cfg.GetString( "ISIOrderConverter", "IncomingProductMapOriginator", "" );
			mConfiguredAlternateOriginator =
						Velneto.RetailPlatform.Config.Cfg.GetString( "ISIOrderConverter", "AlternateIncomingProductMapOriginator", "" );

			// Store constructor input parameters
			mVendorID = vendorID;
			mApplicationName = applicationName;
			mClientSpecifiedOriginator = clientSpecifiedOriginator;
			mStrict = strict;
			mLog = log;

			// Let's figure out "current language code"
			mCurrentLanguageCode = GetFulfillmentLanguageCode();

			// Get reference to the IncomingProductMapCollection
			try
			{
				mIncomingProductMap =
					(IRowCollectionBase)( boFactory.GetBO( "IncomingProductMapCollection" ) );
			}
			catch( Exception e )
			{
				mLog.LogErr( "Exception in NameMap.NameMap when getting the IncomingProductMapCollection: {0}", e.ToString() );
			}

			// Get reference from the TranslationCollection
			try
			{
				mTranslationTable = (IRowCollectionBase)( boFactory.GetBONoRows( "TranslationCollection" ) );
			}
			catch( Exception e )
			{
				mLog.LogErr( "Exception in NameMap.NameMap when getting the TranslationCollection: {0}", e.ToString() );
			}

			return;
		}

		// Figure out current language - should return a configured language code
		private int GetFulfillmentLanguageCode()
		{
			string keyName = null;
			string valueName = null;

			// Need key and valuenames
			if( Cfg.KeyExists( FulfillmentLanguageKey ) && Cfg.ValueExists( FulfillmentLanguageKey, "KeyPath" ) )
			{
				keyName = Cfg.GetString( FulfillmentLanguageKey, "KeyPath" );
			}
			else
			{
				mLog.LogWarn( @"No configured key name to lookup current language code can be found - Defaulting to ""{0}"" (Key = ""{1}"", Value=""KeyPath"")", 
					FulfillmentLanguageLookupDefaultKeyName, FulfillmentLanguageKey );
				keyName = FulfillmentLanguageLookupDefaultKeyName;
			}

			if( Cfg.KeyExists( FulfillmentLanguageKey ) && Cfg.ValueExists( FulfillmentLanguageKey, "ValueName" ) )
			{
				valueName = Cfg.GetString( FulfillmentLanguageKey, "ValueName" );
			}
			else
			{
				mLog.LogWarn( @"No configured value name to lookup current language code can be found - Defaulting to ""{0}"" (Key = ""{1}"", Value=""ValueName"")", 
					FulfillmentLanguageLookupDefaultValueName, FulfillmentLanguageKey );
				valueName = FulfillmentLanguageLookupDefaultValueName;
			}

			// Now that we have "keyName" and valueName", let's see if we can read an actual config value
			string language = null;
			if( Cfg.KeyExists( keyName ) && Cfg.ValueExists( keyName, valueName ) )
			{
				language = Cfg.GetString( keyName, valueName );
			}
			else
			{
				mLog.LogWarn( @"No current language code can be found Defaulting to English - US (Key = ""{0}"", Value=""{1}"")", keyName, valueName );
				language = @"English - US";
			}

			// And finally - what's the configured language code?
			if( Cfg.KeyExists( SystemLanguages ) )
			{
				string [] valueNames = Cfg.GetValueNames( SystemLanguages );
				foreach( string val in valueNames )
				{
					if( 0 == string.Compare( val, language, true ) )
					{
						// Got it!
						return Cfg.GetInt( SystemLanguages, val );
					}
				}

				// Fall through = mapping not found
				mLog.LogWarn( @"Could not find a mapping in ""{0}"" for Language=""{1}""", SystemLanguages, language );
			}
			else
			{
				mLog.LogWarn( @"Configuration Key ""{0}"" does not exist", SystemLanguages );
			}
			// Fall through = no language code found
			return -1;
		}

		// Lookup name in mapping table
		public string Lookup( string name )
		{
			if ( name == null )
			{
				mLog.LogErr("Null string passed to NameMap.Lookup");
				return null;
			}

			// Return known name mapping
			if( mKnownMappings.ContainsKey( name ) )
				return mKnownMappings[name];

			bool bDummy;
			string workFlowName;

			// Order of preference:
			//  - IncomingProductMap(Configured originator, then configured alternate originator)
			//  - IncomingProductMap(Vendor ID)
			//  - IncomingProductMap(Application name)
			//  - IncomingProductMap(ClientSpecified)
			//  - IncomingProductMap("default")
			//  - name

			if( mConfiguredOriginator != null && mConfiguredOriginator.Length > 0 )
			{
				workFlowName = Lookup( name, mConfiguredOriginator, out bDummy );
				if( workFlowName == null )
				{
					if( mConfiguredAlternateOriginator != null && mConfiguredAlternateOriginator.Length > 0 )
					{
						workFlowName = Lookup( name, mConfiguredAlternateOriginator, out bDummy );
						if( workFlowName == null )
						{
							mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" with originator ""{1}"" or ""{2}""", name, mConfiguredOriginator, mConfiguredAlternateOriginator );
						}
					}
					else
					{
						mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" with originator ""{1}""", name, mConfiguredOriginator );
					}
				}
				mKnownMappings.Add( name, workFlowName );
				return workFlowName;
			}

			// Try lookup using the vendor ID
			workFlowName = Lookup( name, mVendorID, out bDummy );
			if (workFlowName != null)
			{
				mKnownMappings.Add( name, workFlowName );
				return workFlowName;
			}

			workFlowName = Lookup( name, mApplicationName, out bDummy );
			if (workFlowName != null)
			{
				mKnownMappings.Add( name, workFlowName );
				return workFlowName;
			}

			workFlowName = Lookup( name, mClientSpecifiedOriginator, out bDummy );
			if (workFlowName != null)
			{
				mKnownMappings.Add( name, workFlowName );
				return workFlowName;
			}

			if( mStrict )
			{
				// Failed in STRICT mode - log an error
				LogLookupFailure( name );
				// Add a negative cache entry
				mKnownMappings.Add( name, null );
				return null;
			}

			// Not in strict mode - try the default
			workFlowName = Lookup( name, "default", out bDummy );
			if (workFlowName != null)
			{
				mKnownMappings.Add( name, workFlowName );
				return workFlowName;
			}

			// All else failed - return name as the mapped name
			mKnownMappings.Add( name, name );
			return name;
		}

		public IncomingMapAttribute[] GetIncomingAttributes( string externalProductName )
		{
			if( mKnownAttributes.ContainsKey( externalProductName ) )
			{
				return mKnownAttributes[externalProductName];
			}
			return new IncomingMapAttribute[0];
		}

		public int ServiceLevel( string name )
		{
			if( mKnownServiceLevels.ContainsKey( name ) )
			{
				return mKnownServiceLevels[name];
			}
			return 2; // default
		}

		public Velneto.RetailPlatform.BusinessObjects.MediaSurface MediaSurface( string name )
		{
			if( mKnownMediaSurfaces.ContainsKey( name ) )
			{
				return mKnownMediaSurfaces[name];
			}
			return Velneto.RetailPlatform.BusinessObjects.MediaSurface.Other;
		}

		public bool HasBorder( string name )
		{
			if( mKnownBorderPrint.ContainsKey( name ) && mKnownBorderPrint[name] )
			{
				return true;
			}
			return false;
		}

		public bool Enabled( string name )
		{
			bool enabled;
			if( mKnownEnabled.TryGetValue( name, out enabled ) )
			{
				return enabled;
			}
			return true;
		}


		// Needed by ISIOrderConverter to set current ClientSpecified originator
		public string ClientSpecifiedOriginator
		{
			set
			{
				// Don't do anything if value hasn't changed
				if( mClientSpecifiedOriginator == null && value == null )
					return;
				if( mClientSpecifiedOriginator != null && value != null
						&& string.Compare( mClientSpecifiedOriginator, value, true ) == 0 )
					return;

				// Clear out mapping
				mClientSpecifiedOriginator = value;
				mKnownMappings.Clear();
				mKnownAttributes.Clear();

				return;
			}
		}


		// Needed by ISIOrderConverter to set strict mode flag
		public bool Strict
		{
			set
			{
				if( mStrict && value != false || !mStrict && !value )
					return;

				// Clear out mapping
				mStrict = value;
				mKnownMappings.Clear();
				mKnownAttributes.Clear();

				return;
			}
		}


		// Map lookup helper function
		public string Lookup( string name, string originator, out bool bError )
		{
			bError = false;
			if( originator == null || name == null )
				return null;
			if( mIncomingProductMap == null )
				return null;

			System.Text.StringBuilder filter = new System.Text.StringBuilder( "externalProductName = '".Length
				+ name.Length + "' AND originator = '".Length + originator.Length + "' AND ((contentType IS NULL) OR (contentType = 0))".Length );
			filter.Append( "externalProductName = '" );
			filter.Append( name.Replace( "'", "''" ) );
			filter.Append( "' AND originator = '" );
			filter.Append( originator.Replace( "'", "''" ) );
			filter.Append( "' AND ((contentType IS NULL) OR (contentType = 0))" );

			try
			{
				IRow[] rows = mIncomingProductMap.GetRows( true, filter.ToString() );
				if( rows.Length == 0 )
				{
					// Sorry, no row found
					return null;
				}

				// Get workflow name
				object val = rows[0]["productIdentifier"];
				if( val == null )
				{
					mLog.LogWarn( @"NameMap.Lookup(""{0}"",""{1}"") found a null product identifier in IncomingProductMap (filter string = ""{2}"")",
						name, originator, filter.ToString() );
					return null;
				}
				string workFlowName = val.ToString();

				// Get service level
				if( rows[0]["ServiceLevel"] != null )
				{
					mKnownServiceLevels[name] = (int)rows[0]["ServiceLevel"];
				}
				// Get Media Surface
				if( rows[0]["MediaSurface"] != null )
				{
					mKnownMediaSurfaces[name] = (Velneto.RetailPlatform.BusinessObjects.MediaSurface)( rows[0]["MediaSurface"] );
				}
				else
				{
					mKnownMediaSurfaces[name] = Velneto.RetailPlatform.BusinessObjects.MediaSurface.Other;
				}
				// Get Border information
				mKnownBorderPrint[name] = (bool)rows[0]["HasBorder"];

				// Get Enabled information
				mKnownEnabled[name] = (bool)rows[0]["enabled"];

				// Get attribute information
				if( !SaveProductAttributeInfo( rows[0], name ) )
				{
					bError = true;
				}

				// Return mapping
				return workFlowName;
			}
			catch( Exception e )
			{
				mLog.LogErr( @"NameMap.Lookup(""{0}"",""{1}"") caught an exception when querying business objects with filter = ""{2}"": {3}",
							name, originator, filter.ToString(), e.ToString() );
				bError = true;
			}
			return null;
		}

		// Private helper function to save product attribute information
		private bool SaveProductAttributeInfo( IRow row, string externalProductName )
		{
			try
			{
				// Get attribute child BO
				IRowCollectionWithMandatoryFields incomingProductAttributes =
					row.GetChild( "IncomingProductAttributesCollection" ) as IRowCollectionWithMandatoryFields;
				IRow[] attributeRows = incomingProductAttributes.GetRows( /* includeDeletedRows */true );

				// Create return array
				IncomingMapAttribute[] attributes = new IncomingMapAttribute[attributeRows.Length];

				// Fill return array from attributeRows
				for( int i = 0; i < attributeRows.Length; ++i )
				{
					attributes[i] = new IncomingMapAttribute();
					attributes[i].name = attributeRows[i]["Name"] == null ? "" : (string)attributeRows[i]["Name"];
					attributes[i].value = attributeRows[i]["Value"] == null ? "" : (string)attributeRows[i]["Value"];
					attributes[i].includeFinishingInstructions = (bool)attributeRows[i]["IncludeFinishingInstructions"];
					attributes[i].localizedName = Localize( attributes[i].name );
					attributes[i].localizedValue = Localize( attributes[i].value );
				}

				// Save return array
				mKnownAttributes[externalProductName] = attributes;

				return true;
			}
			catch( Exception e )
			{
				mLog.LogErr( @"NameMap.SaveProductAttributeInfo(ExternalProductName = ""{0}"") caught an exception: {1}",
							externalProductName, e.ToString() );
			}
			return false;
		}

		// Helper function to localize name and value strings
		private string Localize( string key )
		{
			mLog.LogDebug( "Localize({0}) called", key );

			if( key == null || key.Length == 0 )
				return key;

			// Filter
			System.Text.StringBuilder filter = new System.Text.StringBuilder();
			filter.Append( "filter='Net2Retail' AND lookupKey='Net2Retail_" );
			filter.Append( key.Replace( "'", "''" ) );
			filter.Append( "' AND LanguageCode='" );
			filter.Append( mCurrentLanguageCode.ToString() );
			filter.Append( "'" );

			IRow[] rows = mTranslationTable.GetRows( true, filter.ToString() );
			if( rows.Length > 1 )
			{
				mLog.LogWarn( "Multiple translation entries exist (filter = \"{0}\")", filter.ToString() );
			}
			if( rows.Length == 0 || ((string)rows[0]["text"]).Length == 0 )
			{
				mLog.LogInfo( "No localized value available (key = \"{0}\", filter = \"{1}\")", key, filter.ToString() );
				return key;
			}
			mLog.LogDebug( "Localize({0}): {1}", key, (string)rows[0]["text"] );
			return (string)rows[0]["text"];
		}


		// Private helper function to log lookup failure
		private void LogLookupFailure( string name )
		{
			// Produce appropriate error messages based on number of mapping failures

			string client = null;
			string app = null;
			string vendor = null;

			client = mVendorID;
			if( client == null ) { client = mApplicationName; }
			else { app = mApplicationName; }

			if( client == null ) { client = mClientSpecifiedOriginator; }
			else if( app == null ) { app = mClientSpecifiedOriginator; }
			else { vendor = mClientSpecifiedOriginator; }

			if( vendor != null )
			{
				mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" with originator ""{1}"", ""{2}"", or ""{3}""",
							name, client, app, vendor );
			}
			else if( app != null )
			{
				mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" with originator ""{1}"" or ""{2}""",
							name, client, app );
			}
			else if( client != null )
			{
				mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" with originator ""{1}""",
							name, client );
			}
			else
			{
				mLog.LogErr( @"NameMap.Lookup could not find a mapping for name ""{0}"" because there was no originator value",
							name );
			}

			return;
		}

		// Member data
		string mConfiguredOriginator;								// Configuration-file specified originator
		string mConfiguredAlternateOriginator;						// Configuration-file specified Alternate originator
		string mVendorID = null;									// Input originator
		string mApplicationName = null;								// Input originator
		string mClientSpecifiedOriginator = null;					// Input originator
		int mCurrentLanguageCode;									// Cache current language code
		bool mStrict = false;										// Perform logging and return null if no mapping found
		IRowCollectionBase mIncomingProductMap = null;				// Member for the IncomingProductMap business object
		IRowCollectionBase mTranslationTable = null;				// Member for TranslationCollection business object

		LoggingHelper mLog;											// Logging helper

		Dictionary<string, string> mKnownMappings = new Dictionary<string, string>();		// Known mappings (caching)
		Dictionary<string, int> mKnownServiceLevels = new Dictionary<string, int>();		// Known service levels for
																							// known mappings
		Dictionary<string, MediaSurface> mKnownMediaSurfaces = new Dictionary<string, MediaSurface>();			// Known Media surfaces
		Dictionary<string, bool> mKnownBorderPrint = new Dictionary<string, bool>();									// Known Border Print
		Dictionary<string, IncomingMapAttribute[]> mKnownAttributes = new Dictionary<string, IncomingMapAttribute[]>();	// Known product attributes

		Dictionary<string, bool> mKnownEnabled = new Dictionary<string, bool>();		// Known Enabled
	}
}
