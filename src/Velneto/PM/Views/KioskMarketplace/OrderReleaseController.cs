/*
 * Builds the address and login for the order-release web page from configuration, and closes by
 * going back to the previous view. InitUrl reads the "mode" key (default "production") to pick a
 * SolrerioOrderRelease subsection and takes the domain and path from it. It then fills one query
 * parameter for each value name under that subsection's parameter_names, using a device built from
 * the knumber digits and the country code. AuthenticationCredentialsRequestedHandler reads the
 * name and password from the same mode subsection, so the page address and the login both follow
 * one mode setting.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Velneto.PM.Common.Session;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Solrerio;

namespace Velneto.PM.Views.KioskMarketplace
{
	/// <summary>
	/// This is the controller for the order release screen.
	/// </summary>
	public class OrderReleaseController : BaseController, IOrderReleaseController
	{
		public OrderReleaseController( Navigator navigator ) : base( navigator )
		{
		}

		protected override string LoggingSource
		{
			get
			{
				return "OrderReleaseController";
			}
		}

		protected string SolrerioDeviceId
		{
			get
			{
				string result = null;
				if( Cfg.ValueExists( "RetailerSettingsValues\\Kiosk", "Knumber" ) )
				{
					result = Cfg.GetString( "RetailerSettingsValues\\Kiosk", "Knumber" );
				}

				if( !String.IsNullOrWhiteSpace( result ) )
				{
					// Keeps only numeric characters, so "K-0123" becomes "0123". When the setting
					// is missing or blank, an error is logged and the value read (null or blank)
					// is returned unchanged.
					result = new string( result.Where( c => char.IsNumber( c ) ).ToArray() );
				}
				else
				{
					this.Log.LogErr( "get_SolrerioDeviceId - no knumber has been configured for this device in retailer settings. It is not possible to get the order release web page from SOLRERIO without a configured knumber." );
				}

				return result;
			}
		}

		protected string TwoLetterCountryCode
		{
			get
			{
				string result = null;
				if( Cfg.ValueExists( "RetailerSettingsValues\\RetailerInfo", "CountryCode" ) )
				{
					result = Cfg.GetString( "RetailerSettingsValues\\RetailerInfo", "CountryCode" );
				}

				if( result != null )
				{
					// test if the country code is a two letter iso code,
					// if not map it to an iso code.
					if( result.Length != 2 )
					{
						result = Cfg.GetString( "CountryCodeMap", result );
					}
				}
				else
				{
					this.Log.LogErr( "get_TwoLetterCountryCode - no country code has been configured for this device in retailer settings. It is not possible to get the order release web page from SOLRERIO without a configured country code, substituting 'US'." );
					result = "US";
				}

				return result;
			}
		}

		public void AuthenticationCredentialsRequestedHandler( WebControlAuthenticationEventArgs args )
		{
			var modeKeyName = Cfg.GetString( "SolrerioOrderRelease", "mode", "production" );
			var cfgPath = "SolrerioOrderRelease\\" + modeKeyName;

			args.IsAuthenticationAllowed = true;
			args.UserName = Cfg.GetString( cfgPath, "name" );
			args.Password = Cfg.GetString( cfgPath, "password" );
		}

		public string InitUrl
		{
			get
			{
				var solrerioDevice = new SolrerioDevice( this.SolrerioDeviceId, this.TwoLetterCountryCode );

				var modeKeyName = Cfg.GetString( "SolrerioOrderRelease", "mode", "production" );
				var cfgPath = "SolrerioOrderRelease\\" + modeKeyName;

				var urlBuilder = new UriBuilder();
				urlBuilder.Scheme = "https";
				urlBuilder.Host = Cfg.GetString( cfgPath, "domain" );
				urlBuilder.Path = Cfg.GetString( cfgPath, "path" );

				var paramNamesPath = cfgPath + "\\parameter_names";
				string nvalue = null;

				var parameters = new Dictionary<string, string>();
				foreach( var name in Cfg.GetValueNames( paramNamesPath ) )
				{
					nvalue = null;
					switch( name )
					{
						case "device_id":
							nvalue = solrerioDevice.DeviceID;
							break;
						case "language":
							// The current language name, default "English - US", selects a
							// Languages subsection whose CultureCode is read next.
							var language = Cfg.GetString( "Localization\\Language", "Current Language", "English - US" );
							language = Cfg.GetString( string.Format( "Languages\\{0}", language ), "CultureCode" );
							// Keeps the part before the first hyphen, so "en-US" gives "en".
							nvalue = language.Split( '-' )[0];
							break;
						default:
							// For any other parameter name, its configured value names a property
							// that is read from the device.
							nvalue = solrerioDevice.GetStringProperty( Cfg.GetString( paramNamesPath, name ) );
							break;
					}
					parameters[name] = nvalue;
				}
				{
					// Null values become empty strings, so the key stays in the query as "name=".
					// Pairs are joined with "&", giving for example "device_id=0123&language=en".
					var query = string.Join( "&", parameters.Select( pair => pair.Key + "=" + ( pair.Value != null ? pair.Value : string.Empty ) ).ToArray() );

					urlBuilder.Query = query;

					return urlBuilder.ToString();
				}
			}
		}

		public void Close()
		{
			this.Previous();
		}
	}
}
