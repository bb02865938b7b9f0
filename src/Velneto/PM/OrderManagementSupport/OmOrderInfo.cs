using System;
using System.Collections;
using System.Drawing;
using System.Text;
using EPXORDERSTATUSLib;
using EPXRECIPELib;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.MultiheadHelper;

namespace Velneto.PM.OrderManagementSupport
{
	/// <summary>
	/// One of the kiosk's orders as order management shows it: read from the order's row and products in the
	/// database (BO "Order"), with its state and tasks from the print server's order status (OrderStatusCtrl) when
	/// one runs. OmOrderCollection creates it (CreateOrder) and asks it to approve, resume, reject or clone the order.
	/// </summary>
	public class OmOrderInfo : IOmOrderInfo5, Velneto.RetailPlatform.Imaging.ImageObjects.ThumbnailCache.ISupplyRenderables
	{
		private static IBOFactory myBOFact = null;
		private ArrayList m_products = new ArrayList();
		private ArrayList m_productFilterList = new ArrayList();
		private OmTaskInfo[] m_tasks = new OmTaskInfo[0];
		private string m_orderNumber = string.Empty;
		private string m_claimNumber = string.Empty;
		private Image m_previewImage;

		public OmOrderInfo(int orderId)
		{
			OrderID = orderId;
		}

		#region order data

		public int OrderID { get; set; }
		public IEpxOrderStatusCollection OrderStatusCtrl { get; set; }
		/// <summary>The order's state: the print server's when it reports one, else the database's.</summary>
		public OrderStatus OrderState { get; set; }
		public OmTaskInfo[] Tasks { get { return m_tasks; } }
		public DateTime CompletionTime { get; set; }
		public DateTime LmPromisedCompletionTime { get; set; }
		public string VendorOrderNumber { get; set; }
		public string OriginatingClient { get; set; }
		public string ErrorMessage { get; set; }

		public string OrderNumber
		{
			get { return m_orderNumber; }
			set { m_orderNumber = value ?? string.Empty; }
		}

		public string ClaimNumber
		{
			get { return m_claimNumber; }
			set { m_claimNumber = value ?? string.Empty; }
		}

		public DateTime CreationTime { get; set; }

		/// <summary>The order's products (OmProductInfo).</summary>
		public ArrayList Products { get { return m_products; } }

		/// <summary>The order's parts, one a product type (OmFilterInfo).</summary>
		public ArrayList ProductFilterListAL { get { return m_productFilterList; } }

		/// <summary>The order's parts (OmFilterInfo), as ProductFilterListAL.</summary>
		public ArrayList ProductFilterList { get { return m_productFilterList; } }

		/// <summary>True when another kiosk of the group (a satellite's slot) made the order.</summary>
		public bool IsSatelliteOrder
		{
			get
			{
				uint slot;
				string name;
				try
				{
					if (MultiheadHelper.GetSlotInfoFromBoId(OrderID, out slot, out name))
						return slot != 0 && slot != MultiheadHelper.HostSlot;
				}
				catch (Exception ex)
				{
					GetLoggingHelper.LogErr("IsSatelliteOrder: order {0}: {1}", OrderID, ex.ToString());
				}
				return false;
			}
		}

		public bool IsActivelyPrinting
		{
			get { return OrderState == OrderStatus.Printing; }
		}

		public bool IsOrderInError
		{
			get
			{
				foreach (OmTaskInfo task in m_tasks)
				{
					switch (task.State)
					{
						case EpxTaskState.EpxTaskError:
						case EpxTaskState.EPX_TASK_ERROR:
						case EpxTaskState.eTaskMinError:
						case EpxTaskState.eTaskMajError:
						case EpxTaskState.kEpxRecipeTaskStateFailedPostProcess:
							return true;
					}
				}
				return !string.IsNullOrEmpty(ErrorMessage);
			}
		}

		/// <summary>The text key of the order's state, as the queue screens show and test it.</summary>
		public string OrderStateTag
		{
			get
			{
				if (IsOrderInError)
					return "FormOmOrderQueueBase.StatusError";
				switch (OrderState)
				{
					case OrderStatus.INPROCESS: return "FormOmOrderQueueBase.StatusActive";
					case OrderStatus.PAUSED: return "FormOmOrderQueueBase.StatusPaused";
					case OrderStatus.COMPLETE: return "FormOmOrderQueueBase.StatusComplete";
					case OrderStatus.CANCELLED: return "FormOmOrderQueueBase.StatusCanceled";
					default: return "FormOmOrderQueueBase.StatusPending";
				}
			}
		}

		/// <summary>The PIN the customer gave to keep the completed order private (the order attribute completedOrderPIN).</summary>
		public string CompletedOrderPin { get; set; }

		/// <summary>True while the completed order is kept private: privacy is on and the order has a PIN.</summary>
		public bool IsOrderPrivate { get; set; }

		public bool AnyNonRemakableProducts
		{
			get
			{
				foreach (OmProductInfo product in m_products)
				{
					if (!product.IsRemakable)
						return true;
				}
				return false;
			}
		}

		/// <summary>The preview of the order's first product.</summary>
		public Image PreviewImage
		{
			get
			{
				if (m_previewImage == null && m_products.Count > 0)
				{
					try
					{
						m_previewImage = ((OmProductInfo)m_products[0]).ProdPreviewImage;
					}
					catch (Exception ex)
					{
						GetLoggingHelper.LogErr("PreviewImage: order {0}: {1}", OrderID, ex.ToString());
					}
				}
				return m_previewImage;
			}
		}

		#endregion

		#region reading the order

		/// <summary>
		/// Reads the order's state and tasks from the print server's order status.
		/// </summary>
		/// <returns>False when no order status runs or it doesn't know the order (it may be done).</returns>
		public bool GetOrderStatus()
		{
			if (OrderStatusCtrl == null)
				return false;
			IEpxOrderStatusEntry entry = null;
			try
			{
				entry = OrderStatusCtrl.get_OrderStatusEntry(OrderID) as IEpxOrderStatusEntry;
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogWarn("GetOrderStatus: order {0} not found by the order status: {1}", OrderID, ex.Message);
			}
			if (entry == null || entry.Status == null)
				return false;

			OrderState = (OrderStatus)Convert.ToInt32(entry.Status);
			ArrayList tasks = new ArrayList();
			IEnumerable taskEntries = entry.Tasks as IEnumerable;
			if (taskEntries != null)
			{
				foreach (EpxTaskInfoEntry task in taskEntries)
				{
					tasks.Add(new OmTaskInfo(Convert.ToString(task.TaskName), (EpxTaskState)task.State, string.Empty));
				}
			}
			m_tasks = (OmTaskInfo[])tasks.ToArray(typeof(OmTaskInfo));
			return true;
		}

		/// <summary>
		/// Reads the order and its products from the database.
		/// </summary>
		/// <param name="cacheThumb">True to load the order's preview now.</param>
		/// <returns>False when the order isn't in the database.</returns>
		public bool GetOrderInfo(bool cacheThumb)
		{
			if (!ReadOrder(true))
				return false;
			if (cacheThumb)
			{
				Image preview = PreviewImage;
			}
			return true;
		}

		/// <summary>
		/// Reads the order's changing data (state, numbers, completion) and its products' progress again.
		/// </summary>
		public bool UpdateOrderInfo()
		{
			return ReadOrder(false);
		}

		/// <summary>
		/// Reads the order's products from the database again.
		/// </summary>
		public void UpdateProducts()
		{
			ReadOrder(true);
		}

		private bool ReadOrder(bool withProducts)
		{
			IRow order = null;
			try
			{
				order = MyBOFactory.GetBO("Order", OrderID, false) as IRow;
				if (order == null)
				{
					GetLoggingHelper.LogErr("ReadOrder: order {0} is not in the database.", OrderID);
					return false;
				}
				// the print server's state is the current one while it knows the order
				if (OrderStatusCtrl == null || !GetOrderStatus())
				{
					object status = order["status"];
					if (status != null && status != DBNull.Value)
						OrderState = (OrderStatus)Convert.ToInt32(status);
				}
				OrderNumber = order["orderNumber"] as string;
				ClaimNumber = order["customerId"] as string;
				VendorOrderNumber = order["ExternalOrderNumber"] as string;
				OriginatingClient = order["originatingClient"] as string;
				CreationTime = ReadTime(order, "sessionEndTime", ReadTime(order, "created", DateTime.MinValue));
				CompletionTime = ReadTime(order, "completionTime", DateTime.MinValue);
				LmPromisedCompletionTime = ReadTime(order, "time2", DateTime.MinValue);

				if (withProducts)
				{
					ArrayList products = new ArrayList();
					IRowCollection rows = (IRowCollection)order.GetChild("ProductCollection");
					foreach (IRow row in rows.GetRows(true))
					{
						OmProductInfo product = new OmProductInfo();
						product.OrderID = OrderID;
						product.CreateProductInfo(row);
						product.IsRemakable = OrderManagementSettings.FactoryIdRemakable(product.ProductFactoryID);
						products.Add(product);
					}
					m_products = products;
					m_productFilterList = OmFilterInfo.SplitIntoComponents(this);
					m_previewImage = null;

					CompletedOrderPin = string.Empty;
					IRowCollection attributes = order.GetChild("OrderAttributeCollection", false) as IRowCollection;
					IRow[] pins = attributes == null ? new IRow[0] : attributes.FindRows("(AttributeName='completedOrderPIN')");
					if (pins.Length > 0)
						CompletedOrderPin = pins[0]["AttributeValue"] as string ?? string.Empty;
					IsOrderPrivate = CompletedOrderPin.Length > 0 && Velneto.RetailPlatform.Config.Cfg.GetBool("CompletedOrderPrivacySettings\\", "IsEnabled", false);
				}
				else
				{
					foreach (OmProductInfo product in m_products)
					{
						product.UpdateProdcutInfo(null, true);
					}
				}
				return true;
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("ReadOrder: order {0}: {1}", OrderID, ex.ToString());
				return false;
			}
			finally
			{
				if (order != null)
					((IBusinessObj)order).Dispose();
			}
		}

		private static DateTime ReadTime(IRow row, string field, DateTime defaultTime)
		{
			object value = row[field];
			if (value == null || value == DBNull.Value)
				return defaultTime;
			return Convert.ToDateTime(value);
		}

		#endregion

		#region commands to the print server

		/// <summary>Releases an order that waits for approval.</summary>
		public void ApproveOrder()
		{
			GetLoggingHelper.LogInfo("ApproveOrder: orderId={0}", OrderID);
			if (OrderStatusCtrl != null)
				OrderStatusCtrl.Resume(OrderID);
		}

		public void ResumeOrder()
		{
			GetLoggingHelper.LogInfo("ResumeOrder: orderId={0}", OrderID);
			if (OrderStatusCtrl != null)
				OrderStatusCtrl.Resume(OrderID);
		}

		public void PauseOrder()
		{
			GetLoggingHelper.LogInfo("PauseOrder: orderId={0}", OrderID);
			if (OrderStatusCtrl != null)
				OrderStatusCtrl.Pause(OrderID);
		}

		/// <summary>Turns down an order that waits for approval: it is canceled.</summary>
		public void RejectOrder()
		{
			GetLoggingHelper.LogInfo("RejectOrder: orderId={0}", OrderID);
			if (OrderStatusCtrl != null)
				OrderStatusCtrl.Cancel(OrderID);
		}

		public int CloneOrder(bool checkQuantity)
		{
			return CloneOrder(checkQuantity, string.Empty);
		}

		/// <summary>
		/// Makes the order again: its cart is loaded from the order and converted into a new order, which the
		/// order monitor announces as being fulfilled (MonitorFulfillment).
		/// </summary>
		/// <param name="checkQuantity">As the caller passes it on.</param>
		/// <param name="recipe">The recipe the new order is made with; empty for the order's own.</param>
		/// <returns>The number of orders made: 1, or 0 when the order could not be made again.</returns>
		public int CloneOrder(bool checkQuantity, string recipe)
		{
			int newOrderId;
			try
			{
				Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
				if (!cart.LoadFromOrderSynchronously(OrderID))
				{
					GetLoggingHelper.LogErr("CloneOrder: the cart of order {0} could not be loaded.", OrderID);
					return 0;
				}
				object key;
				IBusinessObj newOrder = MyBOFactory.CreateBO("Order", out key);
				newOrderId = cart.ConvertToOrderSynchronously(newOrder);
				GetLoggingHelper.LogInfo("CloneOrder: order {0} cloned as order {1} (recipe '{2}')", OrderID, newOrderId, recipe);
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("CloneOrder: order {0}: {1}", OrderID, ex.ToString());
				return 0;
			}
			if (newOrderId <= 0)
				return 0;
			OmOrderMonitor.Instance.RaiseMonitorFulfillment(newOrderId);
			return 1;
		}

		/// <summary>
		/// Makes the chosen components of the order again (the completed components queue's Release): the products of
		/// the other components are taken out of the new order's cart.
		/// </summary>
		/// <param name="componentIdxs">Indexes of the components (ProductFilterListAL) to make again.</param>
		/// <returns>The number of orders made: 1, or 0 when the components could not be made again.</returns>
		public int CloneOrderComponents(ArrayList componentIdxs)
		{
			ArrayList keep = new ArrayList();
			foreach (int idx in componentIdxs)
			{
				if (idx < 0 || idx >= m_productFilterList.Count)
					continue;
				foreach (OmProductInfo product in ((OmFilterInfo)m_productFilterList[idx]).Products)
					keep.Add(product.ProductID);
			}
			if (keep.Count == 0)
				return 0;
			int newOrderId;
			try
			{
				// the cart holds the order's products in the order of their ids
				Velneto.RetailPlatform.ShoppingCart.ShoppingCart cart = new Velneto.RetailPlatform.ShoppingCart.ShoppingCart();
				if (!cart.LoadFromOrderSynchronously(OrderID))
				{
					GetLoggingHelper.LogErr("CloneOrderComponents: the cart of order {0} could not be loaded.", OrderID);
					return 0;
				}
				ArrayList productIds = new ArrayList();
				foreach (OmProductInfo product in m_products)
					productIds.Add(product.ProductID);
				productIds.Sort();
				for (int i = Math.Min(productIds.Count, cart.NumberOfProducts) - 1; i >= 0; i--)
				{
					if (!keep.Contains(productIds[i]))
						cart.RemoveItemAt(i);
				}
				object key;
				IBusinessObj newOrder = MyBOFactory.CreateBO("Order", out key);
				newOrderId = cart.ConvertToOrderSynchronously(newOrder);
				GetLoggingHelper.LogInfo("CloneOrderComponents: {0} product(s) of order {1} made again as order {2}", keep.Count, OrderID, newOrderId);
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("CloneOrderComponents: order {0}: {1}", OrderID, ex.ToString());
				return 0;
			}
			if (newOrderId <= 0)
				return 0;
			OmOrderMonitor.Instance.RaiseMonitorFulfillment(newOrderId);
			return 1;
		}

		/// <summary>True when a product of the chosen components can't be made again.</summary>
		public bool AnyNonRemakableProductsInComponents(ArrayList componentIdxs)
		{
			foreach (int idx in componentIdxs)
			{
				if (idx < 0 || idx >= m_productFilterList.Count)
					continue;
				foreach (OmProductInfo product in ((OmFilterInfo)m_productFilterList[idx]).Products)
				{
					if (!product.IsRemakable)
						return true;
				}
			}
			return false;
		}

		/// <summary>
		/// True when a remake sends part of a multi-page group (the pages of one product, product attribute
		/// MultiPageGroupNumber) to an offsite destination (lab or hub): some of the group's pages are to be made again
		/// (ProductMakeoverQuantity), others not, and the offsite fulfiller gets an incomplete group.
		/// </summary>
		public bool AnyOffsiteIssueInMultiPageGroup(ArrayList products)
		{
			Hashtable groupsRemade = new Hashtable();
			Hashtable groupsNotRemade = new Hashtable();
			foreach (OmProductInfo product in products)
			{
				ProductTally.ProductType type;
				try
				{
					type = ProductTally.MapToProductType(product.ProductOrigDestination);
				}
				catch (Exception ex)
				{
					GetLoggingHelper.LogWarn("AnyOffsiteIssueInMultiPageGroup: destination '{0}': {1}", product.ProductOrigDestination, ex.Message);
					continue;
				}
				if (type != ProductTally.ProductType.Lab && type != ProductTally.ProductType.Hub && type != ProductTally.ProductType.Offsite)
					continue;
				string group = MultiPageGroupOf(product.ProductID);
				if (group == null)
					continue;
				if (product.ProductMakeoverQuantity > 0)
					groupsRemade[group] = true;
				else
					groupsNotRemade[group] = true;
			}
			foreach (string group in groupsRemade.Keys)
			{
				if (groupsNotRemade.ContainsKey(group))
					return true;
			}
			return false;
		}

		private string MultiPageGroupOf(int productId)
		{
			IRow product = null;
			try
			{
				product = MyBOFactory.GetBO("Product", productId, false) as IRow;
				IRowCollection attributes = product == null ? null : product.GetChild("ProductAttributeCollection", false) as IRowCollection;
				if (attributes == null)
					return null;
				IRow[] rows = attributes.FindRows("(AttributeName='MultiPageGroupNumber')");
				string group = rows.Length > 0 ? Convert.ToString(rows[0]["AttributeValue"]) : null;
				return string.IsNullOrEmpty(group) || group == "-1" ? null : group;
			}
			catch (Exception ex)
			{
				GetLoggingHelper.LogErr("MultiPageGroupOf: product {0}: {1}", productId, ex.ToString());
				return null;
			}
			finally
			{
				if (product != null)
					((IBusinessObj)product).Dispose();
			}
		}

		/// <summary>Tells the operator that the offsite pages of a multi-page group were not all made again.</summary>
		public static void ShowOffsiteMultiPageGroupRemakeWarningDialog()
		{
			Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL dialog = new Microsoft.ApplicationBlocks.UIProcess.KioskMessageBoxXL();
			dialog.MessageDatabaseKey = "OrderManagement.OffsiteMultiPageGroupRemakeWarning";
			dialog.ButtonDatabaseKeys = "Dialog.Button.OK";
			dialog.LabelDatabaseKeys = "Common.OK";
			dialog.BackgroundDatabaseKey = "Dialog.Background.Alert";
			dialog.ShowDialog();
			dialog.Dispose();
		}

		#endregion

		#region ThumbnailCache.ISupplyRenderables (the order details screen's thumbnails: the order's products)

		public int Count { get { return m_products.Count; } }

		public Velneto.RetailPlatform.Input.IRenderable GetRenderableImage(int index)
		{
			return index < m_products.Count ? (Velneto.RetailPlatform.Input.IRenderable)m_products[index] : null;
		}

		#endregion

		#region IOmOrderInfo

		private bool AnyProductsFor(string destination)
		{
			foreach (OmProductInfo product in m_products)
			{
				string name = product.ProductOrigDestination;
				if (name != null && name.IndexOf(destination, StringComparison.OrdinalIgnoreCase) >= 0)
					return true;
			}
			return false;
		}

		public bool AnyThermalProducts() { return AnyProductsFor("Thermal"); }
		public bool AnyLabProducts() { return AnyProductsFor("Lab"); }
		public bool AnyCDProducts() { return AnyProductsFor("CD"); }
		public bool AnyDVDProducts() { return AnyProductsFor("DVD"); }
		public bool AnyFloppyProducts() { return AnyProductsFor("Floppy"); }
		public bool AnyHardDiskProducts() { return AnyProductsFor("HardDisk"); }
		public bool AnyGiftingProducts() { return AnyProductsFor("Gift"); }
		public bool AnyAPEXProducts() { return AnyProductsFor("APEX"); }
		public bool AnyHubProducts() { return AnyProductsFor("Hub"); }
		public bool AnyUSBProducts() { return AnyProductsFor("USB"); }

		/// <summary>One line a product: the number of copies and the product name.</summary>
		public string GetOutputTotalProdcutDetails()
		{
			StringBuilder details = new StringBuilder();
			foreach (OmProductInfo product in m_products)
			{
				if (details.Length > 0)
					details.Append("\n");
				details.AppendFormat("{0} {1}", product.ProductQuantity, product.ProductName ?? product.OrderedProductName);
			}
			return details.ToString();
		}

		public int GetOutputTotalProdcutCount()
		{
			int count = 0;
			foreach (OmProductInfo product in m_products)
			{
				if (product.Countable)
					count += product.ProductQuantity;
			}
			return count;
		}

		#endregion

		private static IBOFactory MyBOFactory
		{
			get
			{
				if (myBOFact == null)
					myBOFact = new BOFactory();
				return myBOFact;
			}
		}

		private static LoggingHelper GetLoggingHelper
		{
			get { return new LoggingHelper("OmOrderInfo"); }
		}
	}
}
