/*
 * Base for kiosk controllers. It supplies a logger created on first use and named by the
 * subclass's LoggingSource, plus empty virtual view lifecycle hooks that subclasses may override.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.Views.KioskMarketplace
{
	public abstract class BaseController : KioskFormController, IViewLifecycle
	{
		private ILoggingHelper _log;
		protected ILoggingHelper Log
		{
			get
			{
				if( this._log == null )
				{
					this._log = new LoggingHelper( LoggingSource );
				}
				return this._log;
			}
		}

		/// <summary>
		/// This is read only when Log is first used, not during construction.
		/// </summary>
		protected abstract string LoggingSource
		{
			get;
		}

		public BaseController( Navigator navigator ) : base( navigator )
		{
		}

		#region IViewLifecycle
		
		public virtual void ViewInitialize()
		{
		}
		
		public virtual void ViewActivated()
		{	
		}
		
		public virtual void ViewRemoved()
		{	
		}
		
		#endregion IViewLifecycle
	}
}
