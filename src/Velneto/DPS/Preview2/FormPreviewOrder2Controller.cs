using System;
using System.Collections.Generic;

using EPXORDERSTATUSLib;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Config;
using Velneto.RetailPlatform.Imaging.ImageObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.PermanentServices;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.ShoppingCart.Conversion;

namespace Velneto.DPS.Preview2
{
	/// <summary>
	/// Controller of the preview task's screen (FormPreviewOrder2): it waits for an order of the DLX database that asks
	/// for a preview (Order.previewRequired), loads it (OrderLoading, then OrderReady), shows its products for the
	/// clerk to accept, reject, re-count and edit (rotate, black and white, sepia, background whitener, crop, more
	/// sizes), and on Save writes the copies back and releases the order (previewRequired cleared); Delete cancels
	/// the order. The wait polls every DPSPreview PollSeconds (5), on the screen's thread.
	/// </summary>
	internal class FormPreviewOrder2Controller : FormPreviewBase2withSpinControlsController, FormPreviewOrder2.IPreviewOrder2
	{
		private readonly LoggingHelper _log2 = new LoggingHelper("FormPreviewOrder2Controller");
		private readonly object _sync = new object();
		private System.Windows.Forms.Timer _poll;
		private IShoppingCart _cart;
		private List<List<PreviewProductImage>> _previewLists;
		private int _loadingOrderId = -1;
		private int _croppedIndex = INDETERMINATE_VALUE;

		public FormPreviewOrder2Controller(Navigator navigator) : base(navigator)
		{
			_products = new List<PreviewProductImage>();
		}

		public event OrderReadyHandler OrderReady;
		public event OrderDeletedHander OrderDeleted;
		public event OrderLoadingHandler OrderLoading;

		#region waiting for and loading an order

		public override void EnteringForm()
		{
			base.EnteringForm();
			lock (_sync)
			{
				if (_poll == null)
				{
					_poll = new System.Windows.Forms.Timer();
					_poll.Interval = Math.Max(1, Cfg.GetInt("DPSPreview", "PollSeconds", 5)) * 1000;
					_poll.Tick += delegate { LookForOrder(); };
					_poll.Start();
				}
			}
		}

		/// <summary>The oldest order that asks for a preview, or -1.</summary>
		public static int NextOrderToPreview(IBOFactory factory)
		{
			IRowCollection orders = factory.GetBO("OrderCollection") as IRowCollection;
			if (orders == null)
				return -1;
			int next = -1;
			foreach (IRow row in orders.GetDistributedRows(true, "previewRequired='1' AND status<>'" + (int)OrderStatus.CANCELLED + "'") ?? new IRow[0])
			{
				int id = Convert.ToInt32(row["orderId"]);
				if (next < 0 || id < next)
					next = id;
			}
			return next;
		}

		/// <summary>Loads the next order that asks for a preview, when none is shown or loading.</summary>
		private void LookForOrder()
		{
			int orderId;
			lock (_sync)
			{
				if (_loadingOrderId >= 0 || _cart != null)
					return;
				try
				{
					orderId = NextOrderToPreview(new BOFactory());
				}
				catch (Exception e)
				{
					_log2.LogErr("Looking for an order to preview failed. {0}", e.ToString());
					return;
				}
				if (orderId < 0)
					return;
				_loadingOrderId = orderId;
			}

			if (OrderLoading != null)
				OrderLoading();

			ShoppingCart cart = new ShoppingCart();
			bool loaded = false;
			try
			{
				loaded = cart.LoadFromOrderSynchronously(orderId);
			}
			catch (Exception e)
			{
				_log2.LogErr("Loading order {0} for preview failed. {1}", orderId, e.ToString());
			}

			lock (_sync)
			{
				_loadingOrderId = -1;
				if (!loaded)
				{
					// an order that can't be loaded is not previewed again
					SetOrderFields(orderId, false, null);
					return;
				}
				_cart = cart;
				_orderid = orderId.ToString();
				_bOrderComplete = true;
			}

			if (OrderReady != null)
				OrderReady();
		}

		/// <summary>The view shows the order now: its products become the preview's products.</summary>
		public void LoadOrderForPreview()
		{
			IShoppingCart cart = _cart;
			if (cart == null)
				return;
			IBOFactory factory = new BOFactory();
			_previewLists = PreviewProductImageConverter.CreatePreviewProductsFromCart(cart, factory, true);
			_products = PreviewProductImageConverter.SortedPreviewProdList(PreviewProductImageConverter.Convert2DListto1DList(_previewLists, true, (BOFactory)factory));
			_toplevelproducts = null;
			_explodedonceproducts = null;
			_orderSum.Clear();
			_currentlyselectedcell = INDETERMINATE_VALUE;
			SetupPricing(IsNet2Retail);
		}

		/// <summary>Each picture of the order can be picked (touched) for its edits.</summary>
		public override bool GetSelectable(int index)
		{
			return true;
		}

		public override string FormTitle
		{
			get { return _cart == null ? " " : _orderid; }
		}

		/// <summary>Writes the copies back into the order's products and releases the order.</summary>
		public override void SaveClicked()
		{
			IShoppingCart cart = _cart;
			if (cart != null && _previewLists != null)
			{
				try
				{
					PreviewProductImageConverter.UpdateShoppingCartFromPreviewProducts(cart, _previewLists, true);
					IBOFactory factory = new BOFactory();
					IBusinessObj order = (IBusinessObj)factory.GetBO("Order", cart.OrderID, true);
					var pictures = new List<ImageEdits>();
					var inputs = new Dictionary<IRow, int>();
					foreach (List<PreviewProductImage> list in _previewLists)
						foreach (PreviewProductImage prod in list)
						{
							IRow product = ((IProductInfo8)prod.ProductInfoRecord).ProductBO as IRow;
							if (product != null)
							{
								product["numberOfCopies"] = prod.ProductInfoRecord.NumberOfCopies;
								product.Update();
								// its edits, as the conversion records them: the product's on its image node, the picture's
								// (once a picture) on the node's rendition
								IRow[] nodes = ((IRowCollection)product.GetChild("ProductInputCollection")).FindRows("InputBOName='ImageRendition'", "sequenceNumber");
								int input;
								inputs.TryGetValue(product, out input);
								inputs[product] = input + 1;
								if (prod.Image != null && input < nodes.Length)
								{
									WriteEdits(order, prod.Image, nodes[input]);
									if (!pictures.Contains(prod.Edits))
									{
										pictures.Add(prod.Edits);
										WriteEdits(order, prod.Edits, (IRow)factory.GetBO("ImageRendition", nodes[input]["InputBOId"], true));
									}
								}
							}
						}
				}
				catch (Exception e)
				{
					_log2.LogErr("Saving the previewed order {0} failed. {1}", _orderid, e.ToString());
					return;
				}
				SetOrderFields(cart.OrderID, false, null);
				// an order the flow holds for its preview (paused, or started paused: a task pending) goes on
				IEpxOrderStatusEntry entry = OrderStatusCollection.get_OrderStatusEntry(cart.OrderID) as IEpxOrderStatusEntry;
				bool held = entry != null && (int)entry.Status == (int)OrderStatus.PAUSED;
				if (entry != null)
					foreach (EpxTaskInfoEntry task in (System.Collections.IEnumerable)entry.Tasks)
						held |= (EPXRECIPELib.EpxTaskState)task.State == EPXRECIPELib.EpxTaskState.eTaskPending;
				if (held)
					OrderStatusCollection.Resume(cart.OrderID);
			}
			EndPreview(false);
			base.SaveClicked();
		}

		/// <summary>The edit-op rows of the edits the clerk applied (each edit helper's AddObjectToOrder), under the row given.</summary>
		private static void WriteEdits(IBusinessObj order, BaseImageEditor editor, IRow row)
		{
			foreach (string name in editor.GetEditNames())
			{
				IConvertObject edit = editor.GetEdit(name) as IConvertObject;
				if (edit == null)
					continue;
				ConversionErrorType err;
				edit.DumpCachedBOReferences(false);
				edit.AddObjectToOrder(order, (IBusinessObj)row, null, out err);
			}
			row.Update(true);
		}

		/// <summary>Delete: the order is cancelled.</summary>
		public override void CancelClicked()
		{
			IShoppingCart cart = _cart;
			if (cart != null)
			{
				SetOrderFields(cart.OrderID, false, OrderStatus.CANCELLED);
				OrderStatusCollection.Cancel(cart.OrderID);   // it leaves the flow
			}
			EndPreview(true);
			base.CancelClicked();
		}

		/// <summary>The screen shows no order until the next one is ready: an empty list of products.</summary>
		protected override void LeavingForm()
		{
			base.LeavingForm();
			_products = new List<PreviewProductImage>();
		}

		private void EndPreview(bool deleted)
		{
			lock (_sync)
			{
				_cart = null;
				_previewLists = null;
				_orderid = "";
			}
			if (deleted && OrderDeleted != null)
				OrderDeleted();
		}

		private static IEpxOrderStatusCollection OrderStatusCollection
		{
			get { return (IEpxOrderStatusCollection)PermanentServices.GetService("EpxOrderStatus"); }
		}

		private void SetOrderFields(int orderId, bool previewRequired, OrderStatus? status)
		{
			try
			{
				IRow order = (IRow)new BOFactory().GetBO("Order", orderId, true);
				order["previewRequired"] = previewRequired;
				if (status.HasValue)
					order["status"] = (int)status.Value;
				order.Update();
			}
			catch (Exception e)
			{
				_log2.LogErr("Updating order {0} after its preview failed. {1}", orderId, e.ToString());
			}
		}

		#endregion

		#region edits of the selected products

		private IEnumerable<int> SelectedIndexes()
		{
			if (_products != null)
				for (int i = 0; i < _products.Count; i++)
					if (_products[i]._selected)
						yield return i;
		}

		private void EditSelected(Action<PreviewProductImage> edit)
		{
			foreach (int i in SelectedIndexes())
			{
				if (!_products[i]._editable)
					continue;
				edit(_products[i]);
				_products[i]._previewed = true;
				SetOrderDirty();
				OnThumbnailFlushNeeded(i);
			}
		}

		private bool AnySelected(Predicate<PreviewProductImage> test)
		{
			foreach (int i in SelectedIndexes())
				if (test(_products[i]))
					return true;
			return false;
		}

		public void RotateLeftClicked() { EditSelected(p => p.RotateImage(true)); }
		public void RotateRightClicked() { EditSelected(p => p.RotateImage(false)); }
		public void SepiaClicked() { EditSelected(p => p.SepiaEdit = !p.SepiaEdit); }
		public void BandWClicked() { EditSelected(p => p.BandWEdit = !p.BandWEdit); }
		public void BGWhitenerClicked() { EditSelected(p => p.BGWhitenerEdit = !p.BGWhitenerEdit); }

		public bool EnableBandW { get { return AnySelected(p => p._editable); } }
		public bool EnableSepia { get { return AnySelected(p => p._editable); } }
		public bool EnableRotate { get { return AnySelected(p => p._editable); } }
		public bool EnableBGWhitener { get { return AnySelected(p => p._editable); } }
		public bool EnableCrop { get { return NumSelectedImages == 1 && AnySelected(p => p._cropable); } }
		/// <summary>The more sizes picker (FormGenericSelectProductXL, its list items still missing) is not joined to the
		/// preview task's graph yet, so More Sizes stays off.</summary>
		public bool EnableMoreSizes { get { return false; } }
		public bool SepiaSelected { get { return AnySelected(p => p.SepiaEdit); } }
		public bool BandWSelected { get { return AnySelected(p => p.BandWEdit); } }
		public bool BGWhitenerSelected { get { return AnySelected(p => p.BGWhitenerEdit); } }

		/// <summary>Crop: the crop screen edits the selected product's picture (its state keys as FormEditCropController reads them).</summary>
		public void CropImageClicked()
		{
			foreach (int i in SelectedIndexes())
			{
				PreviewProductImage prod = _products[i];
				_croppedIndex = i;
				State["productEditsToCrop"] = prod.Image;
				State["ImageEditsToCrop"] = prod.Edits;
				State["AllowRotateCropBox"] = prod._rotatecropboxable;
				State["strFilename"] = prod._filename;
				State["strProductInfo"] = prod._productName;
				State["PreviewProductID"] = prod._orderedproduct;
				State["strOrderNumber"] = _orderid;
				Navigate("crop");
				return;
			}
		}

		public int CroppedImageIndex
		{
			get { return _croppedIndex; }
		}

		public void ReturnedFromCrop()
		{
			if (_croppedIndex >= 0 && _products != null && _croppedIndex < _products.Count)
			{
				_products[_croppedIndex]._previewed = true;
				SetOrderDirty();
			}
			_croppedIndex = INDETERMINATE_VALUE;
		}

		/// <summary>More sizes: the product picker offers the selected picture in other sizes, with the quantities of
		/// the products already made of it (State PreviewListForMoreSizes, as FormMoreSizesSelectProductController reads it).</summary>
		public void MoreSizesClicked()
		{
			foreach (int i in SelectedIndexes())
			{
				List<Velneto.DPS.CommonForms.GenericSelectProductInfo> sizes = new List<Velneto.DPS.CommonForms.GenericSelectProductInfo>();
				foreach (PreviewProductImage prod in _products)
					if (prod.Edits != null && _products[i].Edits != null && prod.Edits.Source == _products[i].Edits.Source)
						sizes.Add(new Velneto.DPS.CommonForms.GenericSelectProductInfo(prod._orderedproduct, prod._currentqty, prod._maxqty, false, prod._currentqty, prod._currentqty));
				State["PreviewListForMoreSizes"] = sizes;
				Navigate("moresizes");
				return;
			}
		}

		/// <summary>Back from more sizes: the products added to the cart join the preview.</summary>
		public void ReturnedFromMoreSizes()
		{
			_orderSum.Clear();
			if (_cart != null)
				LoadOrderForPreview();
		}

		#endregion

		#region passports

		/// <summary>The order is a passport order: its products are biometric ID images.</summary>
		public bool IsPassportMode
		{
			get { return AnyProduct(p => p._biometricIDImage != null); }
		}

		public void PassportEditChanged()
		{
			PreviewProductImage prod = SelectedPassportProduct;
			if (prod != null)
			{
				prod._bBiometricImageAdjusted = true;
				SetOrderDirty();
			}
		}

		public PreviewProductImage SelectedPassportProduct
		{
			get
			{
				foreach (int i in SelectedIndexes())
					if (_products[i]._biometricIDImage != null)
						return _products[i];
				return null;
			}
		}

		/// <summary>A locked order (one being printed) can't be changed.</summary>
		public bool ShowLockedOrderDisclaimer
		{
			get { return _cart != null && CheckIfOrderLocked(); }
		}

		private bool AnyProduct(Predicate<PreviewProductImage> test)
		{
			if (_products != null)
				foreach (PreviewProductImage prod in _products)
					if (test(prod))
						return true;
			return false;
		}

		#endregion
	}
}
