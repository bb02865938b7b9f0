using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.PM.Common.Session;
namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// Controller for the simplified Chinese text entry dialog.
	/// </summary>
	public class DialogSimplifiedChineseTextEntryController: ControllerBase
	{
		
		public DialogSimplifiedChineseTextEntryController(Navigator navigator) : base(navigator)
		{

		}
	}
}
