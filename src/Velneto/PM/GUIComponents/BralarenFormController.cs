using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.GUIComponents
{
	/// <summary>
	/// Controller of the Bralaren XL screens (the base of the Bralaren composition controllers): a KpkFormController,
	/// as BralarenFormBaseXL is a KpkFormBaseXL.
	/// </summary>
	public class BralarenFormController : KpkFormController
	{
		public BralarenFormController(Navigator navigator)
			: base(navigator)
		{
		}
	}
}
