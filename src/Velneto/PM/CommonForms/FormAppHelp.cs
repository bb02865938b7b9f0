/*
 * Help form that reaches its controller through the nested IController, which supplies the help
 * message, text, background panel and audio keys.
 */
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.CommonForms
{
	public class FormAppHelp : KioskFormBase
	{
		private IController MyController
		{
			get
			{
				return Controller as IController;
			}
		}

		public FormAppHelp()
		{
		}

		public interface IController
		{
			void EnteringForm();
			string GetHelpMessageKey();
			string GetHelpTextKey();
			string GetBackgroundPanel();
			string GetHelpAudioKey();
		}
	}
}
