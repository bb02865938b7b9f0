using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The order summary's Enter Code screen: a line for the promotion code and an on-screen keyboard that types into
	/// it. Done asks the controller for the discount the code belongs to: none, or one whose code does not validate,
	/// shows why; a valid one goes into the customer's cart and the screen goes on ("continue"), or, while other
	/// discounts still wait for a code, says so and takes the next code.
	/// </summary>
	public class FormEnterDiscountCode : KioskFormBase, IKioskActionSettings
	{
		public interface IController
		{
			void EnteringForm();
			ViewChange ShouldShowView();
			bool GetPromoDiscount(string promoString);
			bool ValidatePromo();
			bool AddMore();
			string GetValidText();
			string GetInValidText();
			string GetValidNotAppliedText();
			bool AlphaNumericKeysOnly();
		}

		private const int CodeLength = 32;

		private readonly Label _promptLabel = new Label();
		private readonly TextBox _codeField = new TextBox();
		private readonly Label _messageLabel = new Label();
		private IKeyboardControl _keyboard;

		public FormEnterDiscountCode(ViewSettings viewSettings)
			: base(viewSettings)
		{
		}

		private IController MyController
		{
			get { return Controller as IController; }
		}

		public override ViewChange InitializeKioskFormView()
		{
			MyController.EnteringForm();
			ViewChange change = MyController.ShouldShowView();
			if (change == ViewChange.RejectShow)
			{
				return change;
			}
			SuspendLayout();
			_promptLabel.Text = MediaSupport.Instance.GetTextString("FormEnterDiscountCode.Instructions");
			_promptLabel.Location = new Point(60, 60);
			_promptLabel.Size = new Size(870, 44);
			_promptLabel.Font = new Font(FontFamily.GenericSansSerif, 16f);

			_codeField.Name = "discountCode";
			_codeField.MaxLength = CodeLength;
			_codeField.CharacterCasing = CharacterCasing.Upper;
			_codeField.Location = new Point(60, 120);
			_codeField.Size = new Size(560, 36);
			_codeField.Font = new Font(FontFamily.GenericSansSerif, 14f);

			_messageLabel.Name = "message";
			_messageLabel.Location = new Point(60, 170);
			_messageLabel.Size = new Size(870, 44);
			_messageLabel.ForeColor = Color.Red;
			_messageLabel.Font = new Font(FontFamily.GenericSansSerif, 14f);

			_keyboard = KeyboardControlHelper.GetKeyboardControl();
			_keyboard.Location = new Point(60, 230);
			_keyboard.FocusControl = _codeField;
			_keyboard.Keystroke += new KeyboardControlEvent(Keyboard_Keystroke);

			Controls.Add(_promptLabel);
			Controls.Add(_codeField);
			Controls.Add(_messageLabel);
			Controls.Add((Control)_keyboard);
			ResumeLayout(false);
			return change;
		}

		private void Keyboard_Keystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			switch (eventType)
			{
				case KeyboardControlEventType.Key:
					foreach (char c in data)
					{
						if (MyController.AlphaNumericKeysOnly() && !Char.IsLetterOrDigit(c))
						{
							return;
						}
					}
					if (_codeField.Text.Length + data.Length <= _codeField.MaxLength)
					{
						_codeField.Text += data;
					}
					break;
				case KeyboardControlEventType.Backspace:
					if (_codeField.Text.Length > 0)
					{
						_codeField.Text = _codeField.Text.Substring(0, _codeField.Text.Length - 1);
					}
					break;
				case KeyboardControlEventType.Return:
					HandleAction();
					break;
			}
		}

		#region IKioskActionSettings

		public bool ActionVisible
		{
			get { return true; }
		}

		public string ActionTextKey
		{
			get { return "Common.Done"; }
		}

		public string ActionGraphicKey
		{
			get { return "Navigate.Action.Done"; }
		}

		#endregion

		/// <summary>Done: the code's discount looked for and validated; a valid one added to the cart.</summary>
		public override void HandleAction()
		{
			string code = _codeField.Text.Trim();
			if (code.Length == 0)
			{
				return;
			}
			if (!MyController.GetPromoDiscount(code))
			{
				_messageLabel.Text = MediaSupport.Instance.GetTextString(MyController.GetInValidText());
				return;
			}
			if (!MyController.ValidatePromo())
			{
				_messageLabel.Text = MediaSupport.Instance.GetTextString(MyController.GetValidNotAppliedText());
				return;
			}
			_messageLabel.Text = MediaSupport.Instance.GetTextString(MyController.GetValidText());
			_codeField.Text = "";
			if (!MyController.AddMore())
			{
				Navigator.Navigate("continue");
			}
		}
	}
}
