using System.Windows;
using System.Windows.Controls;
using Velneto.RetailPlatform.Gui.WPF;

namespace Velneto.PM.Views.Checkout
{
	/// <summary>
	/// The WPF page of the XL pickup instructions (FormPickupInstructionXL): the instructions (text key) of the
	/// controller, its DataContext; a touch on the page starts the view's auto-continue time again.
	/// </summary>
	public class FormPickupInstructionContainer : UserControl
	{
		private readonly RpTextBlock _instructions = new RpTextBlock();
		private System.Windows.Forms.Timer _dismissTimer;

		public FormPickupInstructionContainer()
		{
			_instructions.TextWrapping = TextWrapping.Wrap;
			_instructions.TextAlignment = TextAlignment.Center;
			_instructions.HorizontalAlignment = HorizontalAlignment.Center;
			_instructions.VerticalAlignment = VerticalAlignment.Center;
			Content = _instructions;
			PreviewMouseDown += delegate
			{
				if (_dismissTimer != null)
				{
					_dismissTimer.Stop();
					_dismissTimer.Start();
				}
			};
		}

		public void KioskViewActivated(System.Windows.Forms.Timer dismissTimer)
		{
			_dismissTimer = dismissTimer;
			FormPickupInstructions.IController controller = DataContext as FormPickupInstructions.IController;
			_instructions.RpTextTag = controller == null ? null : controller.Instructions;
		}

		public void KioskViewRemoved()
		{
			_dismissTimer = null;
		}
	}
}
