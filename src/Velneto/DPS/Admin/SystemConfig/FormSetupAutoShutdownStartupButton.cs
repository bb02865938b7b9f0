using System;
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.DPS.AppObjects;
using Velneto.DPS.GUIComponents;
using Velneto.DPS.Admin;
using Velneto.RetailPlatform.RpCommonCode;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
	/// <summary>
	/// FormSetupAutoShutdownStartupButtonController serves as controller class for the form FormSetupAutoShutdownStartupButton
	/// </summary>
	internal class FormSetupAutoShutdownStartupButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _log = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupAutoShutdownStartupButtonController");
		private string _launchName;

		public FormSetupAutoShutdownStartupButtonController(Navigator navigator) : base(navigator)
		{
		}

		/// <summary>
		/// This method determines whether UIP has to be launched or not
		/// </summary>
		public virtual bool CanLaunchUIP()
		{
			bool b = false;
			try
			{
				b = true;
			}
			catch( Exception e )
			{
				_log.LogErr( "Exception occurred in CanLaunchUIP: " + e.ToString() );
			}
			return b;
		}

		/// <summary>
		/// This method is used for navigating to the subsequest screen after performing updation operations
		/// </summary>
		public virtual void LaunchUIP()
		{
			Navigate( _launchName );
		}

		/// <summary>
		/// This property is used for getting the UIP name
		/// </summary>
		public string LaunchName
		{
			set
			{
				_launchName = value ; 
			}
		}
	}
}
