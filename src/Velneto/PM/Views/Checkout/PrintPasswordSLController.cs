/*
 * Acts as the controller for a print-password step and also serves a dialog and a numeric
 * keyboard. Its view is always shown, and its title comes from a localized prompt with the
 * session's "PTSL" value substituted in.
 */
using System.Windows.Forms;
using System.Timers;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.Views.Keyboards;

using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Imaging.Transforms;


using Velneto.PM.Common.Session;
using Velneto.PM.ShoppingCart;

using Velneto.RetailPlatform.Logging;

using System;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// Summary description for PrintPasswordSLController.
	/// </summary>
	public class PrintPasswordSLController : PrintPasswordController, PrintPasswordSLDialog.IController, NumericKeyboard.IController
	{
		public PrintPasswordSLController(Microsoft.ApplicationBlocks.UIProcess.Navigator navigator)
			: base (navigator)
		{
		}

		public Microsoft.ApplicationBlocks.UIProcess.ViewChange ShouldShowView()
		{
			return Microsoft.ApplicationBlocks.UIProcess.ViewChange.Show;
		}

		/// <summary>
		/// String displayed above the text entry box.
		/// </summary>
		public string TitleText
		{
			get
			{
				try
				{
					// Any exception here, including a failed cast when the stored value is not a
					// string, is swallowed and the title becomes an empty string.
					string PTSL = (string)State["PTSL"];
					return MediaSupport.Instance.GetTextStringSubst("Keyboard.PrintPasswordSLPrompt", new string[] {PTSL});

				}
				catch(Exception) { }
				return "";
			}
		}	
	}
}
