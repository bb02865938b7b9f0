/*
 * Passes the given navigator to DialogTextEntryBaseController and adds no behaviour of its own.
 */
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Summary description for DialogTextEntryController.
	/// </summary>
    public class DialogTextEntryController : DialogTextEntryBaseController
	{
		public DialogTextEntryController(Navigator navigator) 
			: base(navigator)
		{
		}
	}
}
