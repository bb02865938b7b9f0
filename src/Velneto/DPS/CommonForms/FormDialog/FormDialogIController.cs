using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.DPS.CommonForms.FormDialog
{
	/// <summary>
	/// Controller of an order station message dialog: the dialog asks it whether to show (InitializeKioskFormView),
	/// for the arguments of its message, and hands it the index of the button pressed (ThinkAndNavigate).
	/// </summary>
	public interface IController
	{
		ViewChange InitializeKioskFormView();
		void ThinkAndNavigate(ViewSettings settings, int buttonpressed);
		string[] GetMessageArgs();
	}
}
