using System;
using System.Drawing;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Gui.WinForm;
using Velneto.RetailPlatform.Media;

namespace Velneto.PM.Views.Keyboards
{
	/// <summary>
	/// The print password pad that also shows the price of the order (from its controller) under its title.
	/// </summary>
	public class PrintPasswordPriceDialog : NumericKeyboard
	{
		public new interface IController
		{
			string Price { get; }
		}

		private TransparentLabel _price;

		public PrintPasswordPriceDialog(ViewSettings settings)
			: base(settings)
		{
			_price = new TransparentLabel();
			_price.Name = "priceLabel";
			_price.Bounds = new Rectangle(_title.Left, _title.Bottom, _title.Width, 40);
			_price.TextAlign = ContentAlignment.MiddleCenter;
			_price.ForeColor = Color.White;
			_price.FontCategory = TextCategory.FONTCAT_DIALOG_MESSAGE;
			Controls.Add(_price);
			Load += OnLoadPrice;
		}

		private void OnLoadPrice(object source, EventArgs e)
		{
			IController controller = Controller as IController;
			if (controller != null)
				_price.Text = controller.Price;
		}
	}

	/// <summary>
	/// The price pad of a self-service lab order: its title is worded by the controller (with the order's number).
	/// </summary>
	public class PrintPasswordPriceSLDialog : PrintPasswordPriceDialog
	{
		public new interface IController
		{
			string TitleText { get; }
		}

		public PrintPasswordPriceSLDialog(ViewSettings settings)
			: base(settings)
		{
			Load += OnLoadTitle;
		}

		private void OnLoadTitle(object source, EventArgs e)
		{
			IController controller = Controller as IController;
			if (controller == null)
				return;
			_title.Text = controller.TitleText;
			_title.TextDatabaseKey = null;
		}
	}
}
