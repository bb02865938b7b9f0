using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// The floating tool panel at the XL screen size (a larger title bar and OK button).
	/// </summary>
	public class KioskPanelBaseXL : KioskPanelBase
	{
		public KioskPanelBaseXL()
			: base()
		{
		}

		protected override int TitleHeight
		{
			get { return 80; }
		}
	}
}
