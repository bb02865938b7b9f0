/*
 * Controller for the phone-app download instructions form, built on WifiControllerBase with a
 * Navigator, exposing the app's download URL read from configuration.
 */
using System;
using System.Resources;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.Gui.Web;
using Velneto.RetailPlatform.Gui.WinForm;

using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ProductSupport;

using Velneto.RetailPlatform.Config;

namespace Velneto.PM.Views.Instructions
{
	public class FormDownloadPhoneAppInstructionsController: WifiControllerBase, FormDownloadPhoneAppInstructions.IController
	{
		/// <summary>
		/// These two constants are joined by ConfigUtil.MakePath into the configuration path that
		/// AppDownloadURL looks up.
		/// </summary>
		public const String MyConfigSet = "PhoneApp";
		public const String AppDownloadKey = "AppDownloadURL";

		LoggingHelper _logger;

		public FormDownloadPhoneAppInstructionsController(Navigator navigator)
			: base(navigator)
		{
			_logger = new LoggingHelper("FormDownloadPhoneAppInstructionsController");
		}



		/// <summary>
		/// Virtual and empty, so entering the form does nothing unless a subclass overrides it.
		/// </summary>
		public virtual void EnteringForm()
		{
		}

		/// <summary>
		/// Return the URL of the appe for download to the customer's phone 
		/// </summary>
		public String AppDownloadURL { 
			// Looked up on every access rather than cached, passing PhoneModel along with the path
			// to Cfg.GetString.
			get { 
				return Cfg.GetString(
							ConfigUtil.MakePath(MyConfigSet, AppDownloadKey),
							PhoneModel);
				}
		}

	}
}
