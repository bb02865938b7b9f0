/*
 * Connects a web control to an order-release controller through the view lifecycle. Lifecycle
 * calls reach the controller only when it implements IViewLifecycle. On activation, the
 * controller's ViewActivated runs on a background task, and afterwards the browser opens the
 * controller's InitUrl on the caller's synchronization context.
 */
using System.Threading.Tasks;

using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.KioskMarketplace
{
	public class OrderReleaseFormCommon : IViewLifecycle
	{
		private ILoggingHelper _log;
		private ILoggingHelper Log
		{
			get
			{
				if( this._log == null )
				{
					this._log = new LoggingHelper( "OrderReleaseFormCommon" );
				}
				return this._log;
			}
		}

		public OrderReleaseFormCommon( IWebControl browser, IOrderReleaseController controller )
		{
			this.Browser = browser;
			this.Controller = controller;
		}

		/// <summary>
		/// Set on the first activation, so later activations do not subscribe the credential
		/// handler again.
		/// </summary>
		private bool _browserEventsConnected = false;

		#region Private Properties

		private IWebControl Browser { get; set; }

		private IOrderReleaseController Controller { get; set; }
		#endregion Private Properties

		#region Methods
		protected void ControllerReady()
		{
			this.Log.LogDebug( "ControllerReady()" );

			this.Browser.BeginShow( this.Controller.InitUrl );
		}

		public void Reload()
		{
			this.Log.LogDebug( "Reload()" );
			this.Browser.Reload( false );
		}

		public void Close()
		{
			this.Log.LogDebug( "Close()" );
			
			// Only the controller is closed; the browser is left as it is.
			this.Controller.Close();
		}

		#endregion Methods

		#region IViewLifecycle

		public void ViewInitialize()
		{
			if( this.Controller is IViewLifecycle )
			{
				( ( IViewLifecycle )this.Controller ).ViewInitialize();
			}
		}

		public void ViewActivated()
		{
			if( this.Browser is IWebControlAuthentication && !this._browserEventsConnected )
			{
				this._browserEventsConnected = true;

				( ( IWebControlAuthentication )this.Browser ).AuthenticationCredentialsRequested += ( sender, e ) =>
				{
					this.Log.LogDebug( "ViewActivated - authentication credentials requested." );

					this.Controller.AuthenticationCredentialsRequestedHandler( e );
				};
			}

			if( this.Controller is IViewLifecycle )
			{
				// The continuation runs even if the background call faults.
				// FromCurrentSynchronizationContext throws unless this is called on a thread that
				// has a synchronization context.
				Task.Factory.StartNew( () => { ( ( IViewLifecycle )this.Controller ).ViewActivated(); } ).ContinueWith( ( t ) =>
				{
					ControllerReady();
				}, TaskScheduler.FromCurrentSynchronizationContext() );
			}
		}

		public void ViewRemoved()
		{
			if( this.Controller is IViewLifecycle )
			{
				( ( IViewLifecycle )this.Controller ).ViewRemoved();
			}
		}

		#endregion IViewLifecycle
	}
}
