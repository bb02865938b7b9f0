/*
 * Decides whether the order-release workflow button may launch. It may only when the device
 * manager has the KDFSRESTFULINTERFACEDEVICE device and reports it healthy. A missing device gives
 * false, and so does any exception, which is also logged.
 */
using System;

using Velneto.PM.Views.SelectionViews;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.KioskMarketplace
{
	public class OmOrderReleaseButtonController : GenericWorkflowButtonController
	{
		private ILoggingHelper _log;

		public OmOrderReleaseButtonController( Navigator navigator )
			: base( navigator )
		{
		}

		protected ILoggingHelper Log
		{
			get
			{
				if( _log == null )
				{
					_log = new LoggingHelper( "OmOrderReleaseButtonController" );
				}

				return _log;
			}
		}

		/// <summary>
		/// If the device is absent, result stays false and the health check is never made.
		/// </summary>
		public override bool CanLaunchUIP()
		{
			var result = false;

			try
			{
				if( DeviceManager.Instance2.HaveDevice( "KDFSRESTFULINTERFACEDEVICE" ) )
				{
					result = DeviceManager.Instance2.IsHealthy( "KDFSRESTFULINTERFACEDEVICE" );
				}
			}
			catch( Exception e )
			{
				result = false;
				Log.LogErr( "CanLaunchUIP - exception determing if the button should be shown. " + e.ToString() );
			}

			return result;
		}
	}
}
