/*
 * Builds one label and text box per customer item the controller enables, points an on-screen
 * keyboard at the selected box, and on Done checks and stores the values through the controller.
 * InitializeKioskFormView calls EnteringForm, then ShouldShowView, and builds the lines only when
 * the answer is not RejectShow. Because disabled items get no line, _itemIndexes maps each line
 * back to its controller item. Keystrokes edit the box at _selected, which SelectLine sets when a
 * box gets focus, on Tab or Return, and when a check fails. HandleAction walks the lines in order,
 * stops at the first value that fails its check, and otherwise saves and navigates to "continue".
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The customer information screen of checkout: one line a customer field that the controller enables (name,
	/// address, phone, e-mail; a required one marked), an on-screen keyboard that types into the selected line, and
	/// the help and privacy notice buttons where the store enables them. Done checks each line with the controller,
	/// shows the first one that is not valid, else saves the lines into the shopping cart and goes on.
	/// </summary>
	public class FormEnterCustomerInfo : KioskFormBase, IKioskActionSettings
	{
		public interface IController
		{
			void EnteringForm();
			ViewChange ShouldShowView();
			int GetNumOfItems();
			string GetItemName(int indx);
			bool GetItemEnabled(int indx);
			bool GetItemRequired(int indx);
			string GetItemValue(int indx);
			void SetItemValue(int indx, string val);
			int GetMaxCharacterLimit(int indx);
			bool IsItemValueValid(int indx, string strItemValue);
			string GetErrorMsgKey(int indx);
			bool SaveItemsValue();
		}

		public interface IController2 : IController
		{
			bool GetHelpOptionEnabled();
			void LaunchHelpForm();
			bool GetCustInfoPrivNoteEnabled();
			void LaunchPrivacyNoticeForm();
			string NotifyEmail { get; set; }
			string NotifyGetPhone();
			void NotifySetPhone(string phone);
		}

		private const int LineHeight = 44;

		private readonly List<int> _itemIndexes = new List<int>();
		private readonly List<TextBox> _itemFields = new List<TextBox>();
		private readonly Label _errorLabel = new Label();
		private IKeyboardControl _keyboard;
		/// <summary>
		/// Stays -1 until a line is selected, as when every item is disabled; keystrokes are
		/// ignored meanwhile.
		/// </summary>
		private int _selected = -1;

		public FormEnterCustomerInfo(ViewSettings viewSettings)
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
			BuildLines();
			return change;
		}

		private void BuildLines()
		{
			SuspendLayout();
			// Index of the first control this method adds, so that only these are brought to the
			// front below.
			int first = Controls.Count;
			int top = 120;
			for (int i = 0; i < MyController.GetNumOfItems(); i++)
			{
				if (!MyController.GetItemEnabled(i))
				{
					continue;
				}
				Label label = new Label();
				// A required item shows " *" after its localized name.
				label.Text = MediaSupport.Instance.GetTextString(MyController.GetItemName(i)) + (MyController.GetItemRequired(i) ? " *" : "");
				label.Location = new Point(60, top);
				label.Size = new Size(300, LineHeight - 8);
				label.Font = new Font(FontFamily.GenericSansSerif, 14f);

				TextBox field = new TextBox();
				field.Name = "customerInfoItem" + i;
				// A null value from the controller shows as an empty box.
				field.Text = MyController.GetItemValue(i) ?? "";
				field.MaxLength = MyController.GetMaxCharacterLimit(i);
				field.Location = new Point(370, top);
				field.Size = new Size(560, LineHeight - 8);
				field.Font = new Font(FontFamily.GenericSansSerif, 14f);
				// Copied into a local on each pass so that each Enter handler selects its own line
				// rather than the final count.
				int line = _itemFields.Count;
				field.Enter += delegate { SelectLine(line); };

				Controls.Add(label);
				Controls.Add(field);
				_itemIndexes.Add(i);
				_itemFields.Add(field);
				// Rows step 44 px from 120, so the third line's top is 208; boxes are 36 px tall,
				// leaving an 8 px gap.
				top += LineHeight;
			}

			_errorLabel.Location = new Point(60, top + 10);
			_errorLabel.Size = new Size(870, LineHeight);
			_errorLabel.ForeColor = Color.Red;
			_errorLabel.Font = new Font(FontFamily.GenericSansSerif, 14f);
			Controls.Add(_errorLabel);

			IController2 controller2 = MyController as IController2;
			int buttonLeft = 960;
			if (controller2 != null && controller2.GetHelpOptionEnabled())
			{
				AddButton("FormEnterCustomerInfo.Help", new Point(buttonLeft, 120), delegate { controller2.LaunchHelpForm(); });
			}
			if (controller2 != null && controller2.GetCustInfoPrivNoteEnabled())
			{
				AddButton("FormEnterCustomerInfo.PrivacyNotice", new Point(buttonLeft, 180), delegate { controller2.LaunchPrivacyNoticeForm(); });
			}

			_keyboard = KeyboardControlHelper.GetKeyboardControl();
			// The keyboard sits 64 px below the last row, under the error label placed 10 px below
			// it.
			_keyboard.Location = new Point(60, top + LineHeight + 20);
			_keyboard.Keystroke += new KeyboardControlEvent(Keyboard_Keystroke);
			Controls.Add((Control)_keyboard);
			// the lines, buttons and keyboard go over the form's background, which was added before them
			foreach (Control added in Controls.Cast<Control>().Skip(first).ToArray())
				added.BringToFront();
			ResumeLayout(false);

			// Selecting the first line gives the keyboard a target before any key is pressed.
			if (_itemFields.Count > 0)
			{
				SelectLine(0);
			}
		}

		private void AddButton(string textKey, Point location, EventHandler click)
		{
			Button button = new Button();
			button.Text = MediaSupport.Instance.GetTextString(textKey);
			button.Location = location;
			button.Size = new Size(200, 48);
			button.Click += click;
			Controls.Add(button);
		}

		private void SelectLine(int line)
		{
			_selected = line;
			// The keyboard's FocusControl follows the selection so focus returns to the box being
			// typed into.
			_keyboard.FocusControl = _itemFields[line];
		}

		private void Keyboard_Keystroke(object sender, KeyboardControlEventType eventType, string data)
		{
			if (_selected < 0)
			{
				return;
			}
			TextBox field = _itemFields[_selected];
			switch (eventType)
			{
				case KeyboardControlEventType.Key:
					// A key's text is added only if all of it fits: with MaxLength 10 and 9
					// characters typed, a two-character key adds nothing.
					if (field.Text.Length + data.Length <= field.MaxLength)
					{
						field.Text += data;
					}
					break;
				case KeyboardControlEventType.Space:
					if (field.Text.Length < field.MaxLength)
					{
						field.Text += " ";
					}
					break;
				case KeyboardControlEventType.Backspace:
					if (field.Text.Length > 0)
					{
						field.Text = field.Text.Substring(0, field.Text.Length - 1);
					}
					break;
				case KeyboardControlEventType.Tab:
				case KeyboardControlEventType.Return:
					SelectLine((_selected + 1) % _itemFields.Count);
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

		/// <summary>Done: each line checked, the first one not valid shown, else the lines saved and the screen left.</summary>
		public override void HandleAction()
		{
			for (int line = 0; line < _itemFields.Count; line++)
			{
				int item = _itemIndexes[line];
				// The trimmed text is both checked and stored, so stored values carry no outer
				// spaces.
				string text = _itemFields[line].Text.Trim();
				if (!MyController.IsItemValueValid(item, text))
				{
					_errorLabel.Text = MediaSupport.Instance.GetTextString(MyController.GetErrorMsgKey(item));
					SelectLine(line);
					return;
				}
				// Each valid line is stored as the loop goes, so earlier lines are already set
				// when a later one fails.
				MyController.SetItemValue(item, text);
			}
			_errorLabel.Text = "";
			// When SaveItemsValue returns false the screen stays, with the error label already
			// cleared.
			if (MyController.SaveItemsValue())
			{
				// the customer is told about the order where the store asks it: by e-mail, else by text message
				IController2 notify = MyController as IController2;
				if (notify != null && !string.IsNullOrEmpty(notify.NotifyEmail))
					notify.NotifyEmail = notify.NotifyEmail;
				else if (notify != null && !string.IsNullOrEmpty(notify.NotifyGetPhone()))
					notify.NotifySetPhone(notify.NotifyGetPhone());
				Navigator.Navigate("continue");
			}
		}
	}
}
