using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Input;
using Velneto.PM.MIKEObjects;

namespace Velneto.PM.Views.Preview
{
	/// <summary>
	/// The quantity of one item, changed with - and + between none and a maximum, beside the item's picture; placed
	/// under the message of the adjust-items dialogs.
	/// </summary>
	public class AdjustItemQuantityPanel : Panel
	{
		private const int ThumbnailSize = 120;
		private readonly PictureBox _thumbnail = new PictureBox();
		private readonly Button _less = new Button();
		private readonly Button _more = new Button();
		private readonly Label _quantityLabel = new Label();
		private readonly List<Control> _moved = new List<Control>();
		private readonly int _maximum;
		private readonly int _step = 1;
		private int _quantity;

		/// <summary>A panel whose - and + change the quantity by a step (a product sold in pairs: two).</summary>
		public AdjustItemQuantityPanel(IRenderable item, int quantity, int maximum, int step)
			: this(item, quantity, maximum)
		{
			_step = Math.Max(1, step);
		}

		public AdjustItemQuantityPanel(IRenderable item, int quantity, int maximum)
		{
			_maximum = Math.Max(0, maximum);
			_quantity = Math.Min(Math.Max(0, quantity), _maximum);
			BackColor = Color.Transparent;

			_thumbnail.Location = new Point(0, 0);
			_thumbnail.Size = new Size(ThumbnailSize, ThumbnailSize);
			_thumbnail.SizeMode = PictureBoxSizeMode.Zoom;
			try
			{
				_thumbnail.Image = item == null ? null : item.GetImage((uint)ThumbnailSize);
			}
			catch (Exception)
			{
				_thumbnail.Image = null;    // an item without a picture shows none
			}
			_less.Name = "lessButton";
			_less.Text = "-";
			_less.Location = new Point(ThumbnailSize + 20, 40);
			_less.Size = new Size(48, 40);
			_less.Click += delegate { Quantity = _quantity - _step; };
			_quantityLabel.Name = "quantityLabel";
			_quantityLabel.Location = new Point(ThumbnailSize + 76, 40);
			_quantityLabel.Size = new Size(60, 40);
			_quantityLabel.TextAlign = ContentAlignment.MiddleCenter;
			_more.Name = "moreButton";
			_more.Text = "+";
			_more.Location = new Point(ThumbnailSize + 144, 40);
			_more.Size = new Size(48, 40);
			_more.Click += delegate { Quantity = _quantity + _step; };
			Controls.AddRange(new Control[] { _thumbnail, _less, _quantityLabel, _more });
			Size = new Size(ThumbnailSize + 200, ThumbnailSize);
			Quantity = _quantity;
		}

		/// <summary>The quantity chosen, kept between none and the maximum.</summary>
		public int Quantity
		{
			get { return _quantity; }
			set
			{
				_quantity = Math.Min(Math.Max(0, value), _maximum);
				_quantityLabel.Text = _quantity.ToString();
				_less.Enabled = _quantity > 0;
				_more.Enabled = _quantity + _step <= _maximum;
			}
		}

		/// <summary>
		/// Puts the panel under the dialog's message and moves what lies below it (the dialog's buttons) further
		/// down, once each, however often the dialog lays itself out.
		/// </summary>
		public void PlaceIn(Form dialog, Control message)
		{
			if (Parent != dialog)
			{
				dialog.Controls.Add(this);
				dialog.Height += Height;
			}
			Location = new Point(message.Left, message.Bottom + 8);
			foreach (Control control in dialog.Controls)
			{
				if (control != this && control != message && control.Top >= Top && !_moved.Contains(control))
				{
					control.Top += Height;
					_moved.Add(control);
				}
			}
			BringToFront();
		}
	}

	/// <summary>
	/// The dialog that changes the quantity of one item of an order (order management's remake: the copies of a
	/// product to make again): its number and name, its picture, - and +; OK answers DialogResult.OK with Quantity.
	/// </summary>
	public class FormReviewOrderAdjustItems : KioskMessageBox
	{
		private readonly AdjustItemQuantityPanel _quantity;
		private readonly IProductInstance _product;

		/// <summary>
		/// The dialog of the order's review (FormReviewOrderItems): one product of the batch, its number and product,
		/// its picture; its quantity changes by the product's increment up to what it has and what the order may still
		/// take; OK sets the product's quantity.
		/// </summary>
		public FormReviewOrderAdjustItems(State state, BatchInformation batch, IProductInstance product, int remainingQuantity, int incrementFactor)
		{
			_product = product;
			_quantity = new AdjustItemQuantityPanel(batch.GetIRenderable(batch.GetProductInstanceIndex(product)), product.Quantity,
				product.Quantity + remainingQuantity, incrementFactor);
			MessageText = product.SequenceNumber + ". " + product.ProductID;
			ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
			LabelDatabaseKeys = "Common.Cancel,Common.OK";
		}

		public FormReviewOrderAdjustItems(IRenderable item, int quantity, string number, string productName, int maximum)
		{
			_quantity = new AdjustItemQuantityPanel(item, quantity, maximum);
			MessageText = number + ". " + productName;
			ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
			LabelDatabaseKeys = "Common.Cancel,Common.OK";
		}

		public int Quantity
		{
			get { return _quantity.Quantity; }
		}

		protected override void SetupButtonsAndCoordinates()
		{
			base.SetupButtonsAndCoordinates();
			if (_quantity != null)    // the base lays itself out once before the panel is made
				_quantity.PlaceIn(this, messageLabel);
		}

		public new DialogResult ShowDialog()
		{
			base.ShowDialog();
			if (ButtonPressed != (int)ButtonPresses.ButtonRight)
				return DialogResult.Cancel;
			if (_product != null)
				_product.Quantity = Quantity;
			return DialogResult.OK;
		}
	}

	/// <summary>The XL dialog that changes the quantity of one item of an order (see FormReviewOrderAdjustItems).</summary>
	public class FormReviewOrderAdjustItemsXL : KioskMessageBoxXL
	{
		private readonly AdjustItemQuantityPanel _quantity;

		public FormReviewOrderAdjustItemsXL(IRenderable item, int quantity, string number, string productName, int maximum)
		{
			_quantity = new AdjustItemQuantityPanel(item, quantity, maximum);
			MessageText = number + ". " + productName;
			ButtonDatabaseKeys = "Dialog.Button.Cancel,Dialog.Button.OK";
			LabelDatabaseKeys = "Common.Cancel,Common.OK";
		}

		public int Quantity
		{
			get { return _quantity.Quantity; }
		}

		protected override void SetupButtonsAndCoordinates()
		{
			base.SetupButtonsAndCoordinates();
			if (_quantity != null)    // the base lays itself out once before the panel is made
				_quantity.PlaceIn(this, messageLabel);
		}

		public new DialogResult ShowDialog()
		{
			base.ShowDialog();
			return ButtonPressed == (int)ButtonPresses.ButtonRight ? DialogResult.OK : DialogResult.Cancel;
		}
	}
}
