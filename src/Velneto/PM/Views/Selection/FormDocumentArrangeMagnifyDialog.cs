/*
 * Magnified view of one product item from a list of pages at a time in an ImaViewer. ShowPage is
 * the only place the current index changes, and it enables the previous and next buttons only
 * where a neighbouring page exists.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Imaging.Common;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Selection
{
	/// <summary>
	/// One page of the document, large, over the arrange screen (its magnify button): previous and next go through
	/// the document's pages, OK closes the dialog.
	/// </summary>
	public class FormDocumentArrangeMagnifyDialog : Form
	{
		private readonly List<IProductItem> _pages;
		private int _index;
		private readonly ImaViewer _viewer = new ImaViewer();
		private readonly Button _previous = new Button();
		private readonly Button _next = new Button();

		public FormDocumentArrangeMagnifyDialog(List<IProductItem> pages, int index)
		{
			_pages = pages ?? new List<IProductItem>();
			// Clamps the starting page into the list: index 7 with 3 pages gives 2, and -1 gives
			// 0. An empty list also gives 0, because Min(index, -1) is then raised by Max.
			_index = Math.Max(0, Math.Min(index, _pages.Count - 1));

			FormBorderStyle = FormBorderStyle.None;
			BackColor = Color.Black;
			Size = new Size(800, 700);

			_viewer.Bounds = new Rectangle(100, 10, 600, 600);

			_previous.Bounds = new Rectangle(10, 620, 180, 60);
			_previous.Text = MediaSupport.Instance.GetTextString("Common.Previous");
			_previous.BackColor = Color.White;
			_previous.Click += delegate { ShowPage(_index - 1); };

			_next.Bounds = new Rectangle(610, 620, 180, 60);
			_next.Text = MediaSupport.Instance.GetTextString("Common.Next");
			_next.BackColor = Color.White;
			_next.Click += delegate { ShowPage(_index + 1); };

			Button ok = new Button();
			ok.Bounds = new Rectangle(310, 620, 180, 60);
			ok.Text = MediaSupport.Instance.GetTextString("Common.OK");
			ok.BackColor = Color.White;
			ok.Click += delegate { Close(); };

			Controls.AddRange(new Control[] { _viewer, _previous, _next, ok });
			ShowPage(_index);
		}

		private void ShowPage(int index)
		{
			// Out-of-range requests are ignored. With an empty list nothing is ever rendered, and
			// the buttons keep their default enabled state.
			if (index < 0 || index >= _pages.Count)
			{
				return;
			}
			_index = index;
			_previous.Enabled = _index > 0;
			_next.Enabled = _index < _pages.Count - 1;
			// The old image is cleared before the page is rendered at screen resolution.
			_viewer.ClearImage();
			_viewer.Render("FormDocumentArrangeMagnifyDialog", _pages[_index].RenderProductItem(), ImageSize.ScreenRes, null);
		}
	}
}
