using System;

//  These are core MS things
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.DPS.AppObjects;
using Velneto.PM.GUIComponents;
using Velneto.DPS.Admin;
using Velneto.DPS.GUIComponents;
using Velneto.RetailPlatform.Logging;

namespace Velneto.DPS.Admin.SystemConfig
{
	#region FormSetupStoreInformationButtonController Class
	/// <summary>
	/// FormSetupStoreInformationButtonController Controller Class.
	/// </summary>
	public class FormSetupStoreInformationButtonController : ControllerBase, ILaunchUIP, ILaunchNameAssignable
	{
		#region Private Attributes

		Velneto.RetailPlatform.Logging.LoggingHelper m_log = new  Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupStoreInformationButtonController");
		private string _launchName;

		#endregion;	//	Private Attributes


		#region Constructor / Destructor

		/// <summary>
		/// Constructor.
		/// </summary>
		public FormSetupStoreInformationButtonController(Navigator navigator) : base(navigator)
		{

		}
		#endregion;	//	Constructor / Destructor


		#region Method: CanLaunchUIP()

		/// <summary>
		/// <para>•	This method determines whether UIP has to be launched or not. </para>
		/// <para>•	Returns true/false based on some conditions </para>
		///</summary>
		///<remarks> None  </remarks>
		///<returns> bool </returns>

		public virtual bool CanLaunchUIP()
		{
			bool b = false;
			try
			{
				b = true;
			}
			catch( Exception e )
			{
				m_log.LogErr("CanLaunchUIP: " + e.ToString());
			}
			return b;
		}

		#endregion; //Method: CanLaunchUIP()

		#region Method: LaunchUIP()

		/// <summary>
		/// <para>•	This method is used for navigating to the subsequest screen after performing updation operations </para>
		///</summary>
		///<remarks> None  </remarks>
		///<returns> void </returns>

		public virtual void LaunchUIP()
		{
			Navigate(_launchName);
		}

		#endregion; //Method: LaunchUIP()
        /// <summary>
		/// <para>•	LaunchName property of Launcher </para>
		///</summary>
		///<remarks> None  </remarks>
		public string LaunchName
		{
			set
			{
				_launchName = value;
			}
		}
	}
	#endregion;	//	FormSetupStoreInformationButtonController
}
