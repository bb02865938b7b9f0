using System.Windows.Forms;

namespace Velneto.DPS.SimpleAlerts
{
	/// <summary>
	/// The simple dialog helper of the XL (1920x1080) views: the simple dialog over the XL shaded background.
	/// </summary>
	public class SimpleDialogHelperXL : SimpleDialogHelper
	{
		protected override Form GetShadedBackgroundToUse
		{
			get { return new FormShadedBackgroundXL(); }
		}

		protected override string LoggingName
		{
			get { return "SimpleDialogHelperXL"; }
		}
	}
}
