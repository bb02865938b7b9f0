using System;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// Makes toggle buttons act as radio buttons: pressing one checks it and unchecks the others, and
	/// raises SelectionChanged. With AlwaysOneChecked the checked button cannot be unchecked by pressing it.
	/// </summary>
	[CLSCompliant(false)]
	public class RadioGroup
	{
		public event EventHandler SelectionChanged;

		private ImageToggleButton[] _buttons;
		private bool _alwaysOneChecked;

		public RadioGroup(params ImageToggleButton[] buttons)
		{
			_buttons = buttons;
		}

		public bool AlwaysOneChecked
		{
			get { return _alwaysOneChecked; }
			set { _alwaysOneChecked = value; }
		}

		/// <summary>
		/// Hooks the buttons' clicks; call once the buttons are set up.
		/// </summary>
		public void Initialize()
		{
			foreach (ImageToggleButton button in _buttons)
			{
				button.Click -= new EventHandler(button_Click);
				button.Click += new EventHandler(button_Click);
			}
		}

		/// <summary>
		/// The index of the checked button (-1 when none is); setting it checks that button only.
		/// </summary>
		public int CheckedButtonIndex
		{
			get
			{
				for (int i = 0; i < _buttons.Length; i++)
				{
					if (_buttons[i].Checked) return i;
				}
				return -1;
			}
			set
			{
				for (int i = 0; i < _buttons.Length; i++)
				{
					_buttons[i].Checked = (i == value);
				}
			}
		}

		private void button_Click(object sender, EventArgs e)
		{
			ImageToggleButton pressed = sender as ImageToggleButton;
			if (pressed == null) return;
			if (!pressed.Checked && _alwaysOneChecked)
			{
				pressed.Checked = true;
			}
			if (pressed.Checked)
			{
				foreach (ImageToggleButton button in _buttons)
				{
					if (button != pressed && button.Checked) button.Checked = false;
				}
			}
			if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
		}
	}
}
