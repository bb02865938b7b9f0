using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.CommonForms
{
	/// <summary>
	/// An information message over the XL screens (no input device found, unlock your phone ...): the message text,
	/// an action button and, when shown, a cancel button; theAction tells which one closed it ("Action" or "Cancel").
	/// </summary>
	public class InfoDialogXL : Form
	{
		private readonly TransparentLabel _message = new TransparentLabel();
		private readonly Button _action = new Button();
		private readonly Button _cancel = new Button();

		public InfoDialogXL()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			BackColor = Color.Black;
			ClientSize = new Size(700, 360);

			_message.Bounds = new Rectangle(30, 30, 640, 200);
			_message.ForeColor = Color.White;
			_message.TextAlign = ContentAlignment.MiddleCenter;

			_action.Bounds = new Rectangle(400, 260, 250, 70);
			_action.BackColor = Color.White;
			_action.Click += delegate { Close("Action"); };

			_cancel.Bounds = new Rectangle(50, 260, 250, 70);
			_cancel.BackColor = Color.White;
			_cancel.Text = MediaSupport.Instance.GetTextString("Common.Cancel");
			_cancel.Click += delegate { Close("Cancel"); };

			Controls.AddRange(new Control[] { _message, _action, _cancel });
			theAction = "";
		}

		/// <summary>Which button closed the dialog: "Action" or "Cancel" ("" while it shows).</summary>
		public string theAction { get; set; }

		/// <summary>The text key of the message.</summary>
		public void SetLabelText(string textKey)
		{
			_message.Text = MediaSupport.Instance.GetTextString(textKey);
		}

		/// <summary>The text key of the action button's label.</summary>
		public void SetActionText(string textKey)
		{
			_action.Text = MediaSupport.Instance.GetTextString(textKey);
		}

		public void ShowCancelButton(bool show)
		{
			_cancel.Visible = show;
		}

		private void Close(string action)
		{
			theAction = action;
			DialogResult = action == "Action" ? DialogResult.OK : DialogResult.Cancel;
			Close();
		}
	}
}
