/*
 * Tall dialog form that reaches its controller through two optional contracts. IController covers
 * setup, message arguments and button navigation, and IController2 covers per-button visibility.
 * Each accessor yields null when the controller lacks that contract.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.CommonForms
{
	public class FormDialogTall : KioskFormBase
	{
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		private IController2 MyController2
		{
			get
			{
				return Controller as IController2;
			}
		}

		public FormDialogTall()
		{
		}

		public interface IController
		{
			void EnteringForm();
			ViewChange InitializeKioskFormView();
			void ThinkAndNavigate(ViewSettings settings, int buttonpressed);
			string[] GetMessageArgs();
		}

		public interface IController2
		{
			bool ShouldShowButton(int index, string labelKey);

		}
	}
}
