using System;
using System.Drawing;

namespace Velneto.RetailPlatform.Gui.WinForm
{
	/// <summary>
	/// An item (a label...) that a TextPictureBox draws over its picture.
	/// </summary>
	public interface ITextPictureBoxItem
	{
		bool Visible { get; set; }
		string Name { get; set; }
		TextPictureBox Owner { set; }
		void Draw(Graphics g);
	}
}
