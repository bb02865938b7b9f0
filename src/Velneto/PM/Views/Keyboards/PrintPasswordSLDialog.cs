using System;
using Microsoft.ApplicationBlocks.UIProcess;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The print password pad of a self-service lab order: the password pad whose title its controller words
	/// (the prompt with the order's number).
	/// </summary>
	public class PrintPasswordSLDialog : NumericKeyboard
	{
		public new interface IController
		{
			string TitleText { get; }
		}

		public PrintPasswordSLDialog(ViewSettings settings)
			: base(settings)
		{
			Load += OnLoad;
		}

		public virtual void OnLoad(object source, EventArgs e)
		{
			IController controller = Controller as IController;
			if (controller == null)
				return;
			_title.Text = controller.TitleText;
			_title.TextDatabaseKey = null;
			_title.BringToFront();
		}
	}
}
