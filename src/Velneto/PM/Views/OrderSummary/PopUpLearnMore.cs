/*
 * Shows a list of text keys one page at a time, with the page index held inside the list, previous
 * and next visible only where another page exists, and OK closing the dialog with DialogResult.OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;

namespace Velneto.PM.Views.OrderSummary
{
	/// <summary>
	/// The "learn more" dialog of the order summary: one page per text key of the active discounts' learn-more
	/// information (FormOrderSummary.IController.LearnMoreList), paged with previous and next; OK closes it.
	/// </summary>
	public class PopUpLearnMore : DialogBaseForm
	{
		private readonly string[] _pages;
		private int _page;
		private TransparentLabel _text;
		private TransparentLabel _pageInfo;
		private ImageButton _previous;
		private ImageButton _next;

		public PopUpLearnMore(string[] learnMoreList)
		{
			// Null becomes an empty list so _pages.Length can be read without a check.
			_pages = learnMoreList ?? new string[0];
			SuspendLayout();
			_text = NewLabel("learnMoreText", new Rectangle(40, 40, 680, 420));
			_text.TextAlign = ContentAlignment.TopLeft;
			_pageInfo = NewLabel("pageInfoLabel", new Rectangle(300, 515, 160, 30));
			_previous = NewButton("previousBtn", "Common.Previous", new Point(200, 500));
			_next = NewButton("nextButton", "Common.Next", new Point(480, 500));
			ImageButton ok = NewButton("okButton", "Common.OK", new Point(620, 500));
			_previous.Click += delegate { ShowPage(_page - 1); };
			_next.Click += delegate { ShowPage(_page + 1); };
			ok.Click += delegate { DialogResult = DialogResult.OK; };
			ClientSize = new Size(760, 600);
			BackgroundDatabaseKey = "Dialog.PopUpHelpDialog.Background";
			Name = "PopUpLearnMore";
			ResumeLayout(false);
			// Runs after every control exists because ShowPage sets them.
			ShowPage(0);
		}

		private void ShowPage(int page)
		{
			// With no pages nothing is set, so the text stays blank and the buttons keep their
			// default visibility.
			if (_pages.Length == 0)
				return;
			// Clamps into range: with 3 pages, -1 gives 0 and 5 gives 2, so previous and next need
			// no range check; index 1 of 3 shows "2 / 3".
			_page = Math.Max(0, Math.Min(page, _pages.Length - 1));
			_text.TextDatabaseKey = _pages[_page];
			_pageInfo.Text = (_page + 1) + " / " + _pages.Length;
			_previous.Visible = _page > 0;
			_next.Visible = _page < _pages.Length - 1;
		}

		private ImageButton NewButton(string name, string databaseKey, Point location)
		{
			ImageButton button = new ImageButton();
			button.Name = name;
			button.DatabaseKey = databaseKey;
			button.Bounds = new Rectangle(location, new Size(56, 56));
			Controls.Add(button);
			return button;
		}

		private TransparentLabel NewLabel(string name, Rectangle bounds)
		{
			TransparentLabel label = new TransparentLabel();
			label.Name = name;
			label.Bounds = bounds;
			label.ForeColor = Color.White;
			label.TextAlign = ContentAlignment.MiddleCenter;
			Controls.Add(label);
			return label;
		}
	}
}
