using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Controller of a KpkFormBase view: a kiosk form controller told when its view is entered.
	/// </summary>
	public class KpkFormController : KioskFormController
	{
		public KpkFormController(Navigator navigator)
			: base(navigator)
		{
		}

		/// <summary>
		/// Called each time the view is shown, before it is activated.
		/// </summary>
		public virtual void EnteringForm()
		{
		}
	}
}
