using System;
using System.Collections;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Common.Session;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.ShoppingCart;

namespace Velneto.PM.AppObjects
{
	/// <summary>
	/// Verifies print thresholds per service level
	/// </summary>
	public class PrintThresholdByServiceLevel
	{
		private const int DEFAULT_SERVICE_LEVEL = 0;

		private const int MAX_SERVICE_LEVELS = 6;

		static private PrintThresholdConfigHelper _configHelper;

		LoggingHelper _log;

		public PrintThresholdByServiceLevel()
		{
			_log = new LoggingHelper();
		}

		/// <summary>
		/// Checks whether thresholds for any service levels are exceeded
		/// Called from start of transaction
		/// </summary>
		/// <param name="state">current {@link State} object</param>
		/// <param name="thresholdExceededMsg">output parameter for list of thersholds exceeded</param>
		/// <returns>true if any thresholds are exceeded, false otherwise</returns>
		public bool PrintThresholdsExceeded( State state, out string thresholdExceededMsg )
		{
            ISession session = SessionManager.Instance.GetTaskSession( state.TaskId );
			IShoppingCart sc = ( IShoppingCart ) session.GetBusinessObject( "shopping-cart" );
			PricingHelper pricingHelper = ( PricingHelper ) session.GetBusinessObject( "pricing-helper" );

			thresholdExceededMsg = "";
			bool thresholdExceeded = false;

			if( IsEnabled() )
			{
				ArrayList exceededThresholds = new ArrayList();

				int[] printCounts = pricingHelper.PrintsPerSLOrdered();
				PrintSLCountsPerOrder( printCounts );

				for( int i = 1; i <= MAX_SERVICE_LEVELS; i++ )
				{
					if( Config.GetServiceLevelThresholdEnabled( i ) )
					{
						_log.LogInfo( "Determine print count for service level " + i );
						int count = printCounts[i];
						int threshold = Config.GetServiceLevelThreshold( i, Config.SystemPrintLimit );

						if( count > threshold )
						{
							PTSL_StateObj thresholdInfo = new PTSL_StateObj( Config.GetServiceLevelThresholdLabel( i ), threshold, count );
							exceededThresholds.Add( thresholdInfo );
						}
					}
				}
				
				if( exceededThresholds.Count > 0 )
				{
					thresholdExceeded = true;
					thresholdExceededMsg = PTSL_StateObj.ListToString( exceededThresholds );
					_log.LogInfo( "Thresholds Exceeded msg=" + thresholdExceededMsg );
				}
			}

			return thresholdExceeded;
		}


		private void PrintSLCountsPerOrder( int[] counts )
		{
			if( counts == null || counts.Length < 7 )
			{
				return;
			}

			_log.LogInfo( "Threshold counts: unknown(" + counts[0] + 
				") 1(" + counts[1] + ") 2(" + counts[2] + 
				") 3(" + counts[3] + ") 4(" + counts[4] + 
				") 5(" + counts[5] + ") 6(" + counts[6] + ") " );
		}

		/// <summary>
		/// Will return whether PrintThreshold by service level is turned on
		///		1) As EKM config, enabled by default, user mode-able to disable the feature
		///		2) If un-enabled, thresholds will not be checked and GUI will be hidden
		/// </summary>
		public bool IsEnabled()
		{
			try
			{
				bool umVisible = UMIsEnabledAndVisible();
				if( !umVisible )
				{
					return false;
				}

				bool pwProtection = PasswordSettings.PrintThresholdBySLPasswordEnabled;
				if( !pwProtection )
				{
					return false;
				}

			}
			catch( Exception )
			{
				return false;
			}

			return true;
		}

		public bool UMIsEnabledAndVisible()
		{
			try
			{
				UserModeSettings.UserModeSetting setting = 
					new UserModeSettings.UserModeSetting( "UM_ALLOW_PRINT_THRESHOLD_BY_SERVICE_LEVEL" );

				bool hidden = setting.Hidden;

				bool enabled = UserModeSettings.IsEnabled( "UM_ALLOW_PRINT_THRESHOLD_BY_SERVICE_LEVEL" );

				if( hidden || !enabled )
				{
					return false;
				}
			}
			catch( Exception )
			{
				return false;
			}

			return true;
		}


		#region properties
		public static PrintThresholdConfigHelper Config
		{
			get
			{
				if( _configHelper == null )
				{
					_configHelper = new PrintThresholdConfigHelper();
				}

				return _configHelper;
			}
		}

		#endregion
	}
}
