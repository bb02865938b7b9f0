using System;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Microsoft.ApplicationBlocks.UIProcess
{
	/// <summary>
	/// Base of the kiosk's dialogs: a borderless view shown centred on the screen, drawn on the graphic
	/// of BackgroundDatabaseKey, whose children are placed by the coordinates of the current language.
	/// </summary>
	public class DialogBaseForm : WindowsFormView
	{
		private string _backgroundDatabaseKey;

		public DialogBaseForm()
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			ShowInTaskbar = false;
			ControlBox = false;
			SetStyle(ControlStyles.DoubleBuffer | ControlStyles.AllPaintingInWmPaint, true);
		}

		public DialogBaseForm(ViewSettings settings)
			: this()
		{
		}

		/// <summary>
		/// The key of the dialog's background graphic (e.g. "Dialog.Background.Alert").
		/// </summary>
		public string BackgroundDatabaseKey
		{
			get { return _backgroundDatabaseKey; }
			set
			{
				_backgroundDatabaseKey = value;
				if (value != null && value.Length > 0)
				{
					BackgroundImage = MediaSupport.Instance.GetBitmap(value);
					BackgroundImageLayout = ImageLayout.Stretch;
				}
				else
				{
					BackgroundImage = null;
				}
				RefreshTransparentChildren(this);
				Invalidate(true);
			}
		}

		/// <summary>
		/// Places the dialog's controls by the coordinates MediaSupport holds for formID.
		/// </summary>
		public void LocalizeCoordinates(string formID)
		{
			foreach (Control control in Controls)
			{
				if (control.Name != null && control.Name.Length > 0)
				{
					CoordHelper.LocalizeCoords(formID, control.Name, control);
				}
			}
		}

		private static void RefreshTransparentChildren(Control parent)
		{
			foreach (Control control in parent.Controls)
			{
				ITransparentControl transparent = control as ITransparentControl;
				if (transparent != null)
				{
					transparent.RefreshBackground();
				}
				RefreshTransparentChildren(control);
			}
		}
	}
}
