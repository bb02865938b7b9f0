/*
 * Contract for an object that arranges the child controls of a parent control.
 */
using System.Windows.Forms;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	public interface ILayoutManager
	{ 
		void LayoutControls(Control parentControl);
	}
}
