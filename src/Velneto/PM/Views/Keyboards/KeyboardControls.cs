using System;
using System.Drawing;
using System.Windows.Forms;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The arrow keys control (KeyboardControlHelper.GetArrowControl): left, right, up and down keys that
	/// move the caret of the field typed into, reported to the screen as ArrowLeft/Right/Up/Down keystrokes.
	/// </summary>
	public class KeyboardControls : KeyboardControlUIBaseXL
	{
		public KeyboardControls()
		{
			foreach (Control control in Controls)
			{
				if (control is KeyButton)
					control.Visible = false;
			}
			AddArrow("keyArrowLeft", "Keyboard.Left", new Point(20, 130), KeyboardControlEventType.ArrowLeft, Keys.Left);
			AddArrow("keyArrowUp", "Keyboard.Up", new Point(130, 20), KeyboardControlEventType.ArrowUp, Keys.Up);
			AddArrow("keyArrowDown", "Keyboard.Down", new Point(130, 130), KeyboardControlEventType.ArrowDown, Keys.Down);
			AddArrow("keyArrowRight", "Keyboard.Right", new Point(240, 130), KeyboardControlEventType.ArrowRight, Keys.Right);
			Size = new Size(360, 250);
		}

		private void AddArrow(string name, string databaseKey, Point location, KeyboardControlEventType eventType, Keys key)
		{
			KeyButton button = new KeyButton();
			button.Name = name;
			button.DatabaseKey = databaseKey;
			button.Bounds = new Rectangle(location, new Size(100, 100));
			button.Click += delegate(object sender, EventArgs e)
			{
				RaiseKeystroke(this, eventType, null);
				RaiseKeyboardKeyPress(this, key, null);
				SetControlFocusNoSelect();
			};
			Controls.Add(button);
			button.BringToFront();
		}
	}
}
