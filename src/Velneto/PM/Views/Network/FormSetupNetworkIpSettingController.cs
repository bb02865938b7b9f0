/*
 * Controller paired with the IP-check form. It implements the form's IController so the form can
 * call EnteringForm on activation, and it passes action handling on to the base controller.
 */
using System.Windows.Forms;

using Velneto.PM.GUIComponents;
using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.DeviceManager;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.WifiCaptureDevice;

using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Network
{
	/// <summary>
	/// Network IP setting controller
	/// </summary>
	/// 
	public class FormSetupNetworkIpSettingController : SetupKioskFormController, FormSetupNetworkIpSetting.IController
	{
		private Velneto.RetailPlatform.Logging.LoggingHelper _logger;
		
		public FormSetupNetworkIpSettingController(Navigator navigator) : base(navigator)
		{
			_logger = new Velneto.RetailPlatform.Logging.LoggingHelper("FormSetupNetworkIpSettingController");
		}

		/// <summary>
		/// Does nothing here; it is virtual so a subclass can add work when the form is entered.
		/// </summary>
		public virtual void EnteringForm()
		{
		}

		#region override methods
		public override void HandleAction()
		{
			base.HandleAction();
		}
		#endregion
		
	}
}
