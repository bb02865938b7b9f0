/*
 * Declares an empty kiosk form and the IController contract its controller implements for entry
 * and for help, background and audio keys; MyController yields null when the controller lacks that
 * contract.
 */
using System.Windows.Forms;

using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.MultiheadHelper;
using Velneto.RetailPlatform.Logging;

namespace Velneto.PM.CommonForms
{
	public class FormStartBiometricWifi : KioskFormBase
	{
		private IController MyController 
		{
			get { return base.Controller as IController; }
		}

		public FormStartBiometricWifi()
		{
		}

		#region Defined Controller Interface

		public interface IController
		{
			void EnteringForm();
			string GetHelpMessageKey();
			string GetHelpTextKey();
			string GetBackgroundPanel();
			string GetHelpAudioKey();
		}
		#endregion
	}
}
