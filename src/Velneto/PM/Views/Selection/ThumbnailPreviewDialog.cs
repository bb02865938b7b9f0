using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Input;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// The pictures of one group, as thumbnails, in a dialog that the user closes with OK: the select-by-group
	/// screen shows it from a group's "view group" button when its thumbnails are not selectable in the list.
	/// </summary>
	public class ThumbnailPreviewDialog : Form
	{
		private const int ThumbSize = 140;

		public ThumbnailPreviewDialog(ArrayList sources)
		{
			FormBorderStyle = FormBorderStyle.None;
			StartPosition = FormStartPosition.CenterScreen;
			BackColor = Color.Black;
			Size = new Size(800, 600);

			FlowLayoutPanel thumbs = new FlowLayoutPanel();
			thumbs.AutoScroll = true;
			thumbs.Dock = DockStyle.Fill;

			Button ok = new Button();
			ok.Text = MediaSupport.Instance.GetTextString("Common.OK");
			ok.Dock = DockStyle.Bottom;
			ok.Height = 60;
			ok.BackColor = Color.White;
			ok.Click += delegate { Close(); };

			Controls.Add(thumbs);
			Controls.Add(ok);

			foreach (object source in sources)
			{
				IRenderable renderable = source as IRenderable;
				if (renderable == null)
				{
					continue;
				}
				ImaViewer viewer = new ImaViewer();
				viewer.Size = new Size(ThumbSize, ThumbSize);
				thumbs.Controls.Add(viewer);
				viewer.Render("ThumbnailPreviewDialog", renderable, ImageSize.Thumbnail, null);
			}
		}
	}
}
