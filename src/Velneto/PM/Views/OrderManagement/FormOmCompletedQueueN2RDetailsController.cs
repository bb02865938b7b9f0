/*
 * Controller for the completed-queue N2R order details form. EnteringForm reads the current order
 * ID from the shared State, picks the database for that order's multihead slot, loads the order
 * row and primes a pricing calculator from the same order. The form then reads three strings
 * through the IController properties: a fixed vendor literal, a comma-joined consumer line built
 * from the order and its customer child row, and a product list built by N2RBlockBuilder from the
 * pricing calculator plus optional finishing instructions. EnteringForm must run before those
 * properties are read, because the helpers use the _BOOrder and _PC fields it fills. Read failures
 * are caught in the helpers, so a bad order yields empty or null text rather than an exception.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Text;

using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.PM.OrderManagementSupport;
using Velneto.PM.GUIComponents;

using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.BusinessObjects;
using static Velneto.RetailPlatform.LabOrderIDGen.LabOrderIDFactory;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.Pricing;
using Velneto.RetailPlatform.Config;

using Velneto.PM.Views.SelectionViews;
using Velneto.PM.Views.Preview;
using Velneto.PM.ReceiptBlockBuilders;

using Velneto.RetailPlatform.MultiheadHelper;


using Velneto.RetailPlatform.Net2RetailSettingsHelper;



namespace Velneto.PM.Views.OrderManagement
{
	/// <summary>
	/// FormOmCompletedQueueN2RDetailsController
	/// </summary>
	public class FormOmCompletedQueueN2RDetailsController : KioskFormController, FormOmCompletedQueueN2RDetails.IController
	{
		#region Commands (and related helpers)
		
		/// <summary>
		/// Constructor
		/// </summary>
		public FormOmCompletedQueueN2RDetailsController(Navigator navigator)
			: base(navigator)
		{
			// The logger is tagged with the class name, so the error lines written by
			// GetProductInfo and GetVendorInfo can be traced to this controller.
			_logger = new LoggingHelper("FormOmCompletedQueueN2RDetailsController");
		}

		/// <summary>
		/// Controller.EnteringForm
		/// </summary>
		public virtual void EnteringForm()
		{
			// The unboxing cast sits before the try. If State has no CURRENT-ORDERID entry, or the
			// entry is not an int, the exception reaches the caller instead of being swallowed.
			_orderID = (int)State["CURRENT-ORDERID"];

			try
			{
			// setup boFactory to get the Order
            uint slot;
            string orderNumber;
            // Splits the business-object ID into the slot it belongs to and an order number. Only
            // the slot is used below.
            MultiheadHelper.GetSlotInfoFromBoId(_orderID, out slot, out orderNumber);

            // Slot 0 and the DPS slot both read from the DPS slot's database, and any other slot
            // reads from its own database. For example, slot 0 resolves to
            // GetDatabaseName(DPSSlot).
            if ((MultiheadHelper.DPSSlot == slot) || (0 == slot))
            {
                _BOFactory = new BOFactory(MultiheadHelper.GetDatabaseName(MultiheadHelper.DPSSlot));
            }
            else
            {
                _BOFactory = new BOFactory(MultiheadHelper.GetDatabaseName(slot));
            }


			// AssembleConsumerInfo and GetVendorInfo read all their order fields from this row,
			// and the finishing instructions in GetProductInfo also come from it.
			_BOOrder = (IRow)_BOFactory.GetBO("Order", _orderID);



			_PC = new PricingCalculator();

			// Amounts are treated as whole cents with two decimal places, prices exclude tax, and
			// no tax is applied while in units mode.
			_PC.CurrencyMode = eCurrencyMode.UnitsAsCents;
			_PC.DoNotTaxWhenCurrencyModeIsUnits = true;
			_PC.DecimalPlaces = 2;
			_PC.PricesIncludeTax = false;
			_PC.TaxEverything = false;

			// A separate accessor loads the order by ID and feeds the calculator. The product
			// descriptions later come from this calculator, not from _BOOrder.
			DatabaseOrderAccessor doa = new DatabaseOrderAccessor() ;
			doa.InitFromOrder(_orderID);

			_PC.InitFromOrder(doa);
			} 
			catch (Exception)
			{
			}

		}
		#endregion IHaveNavigation

		#region IController Members

		/// <summary>
		/// Controller.VendorInformation
		/// </summary>
		public string VendorInformation
		{
			get { return "Vendor"; }
		}

		/// <summary>
		/// Controller.ConsumerInformation
		/// </summary>
		public string ConsumerInformation
		{
			// The text is rebuilt on every read, so each access re-reads the order row and its
			// customer.
			get { return AssembleConsumerInfo(); }
		}

		/// <summary>
		/// Controller.ProductInformation
		/// </summary>
		public string[] ProductInformation
		{
			// This can be null when product retrieval throws or yields no entries.
			get { return GetProductInfo(); }
		}

		#endregion

		#region Event Handlers

		/// <summary>
		/// Controller.ActionNavigateValue
		/// </summary>
		protected override string ActionNavigateValue
		{
			get { return "TODO: action nav value"; }
		}

		/// <summary>
		/// Controller.HandleAction
		/// </summary>
		public override void HandleAction()
		{
			base.HandleAction();
		}

		/// <summary>
		/// Controller.HandleTimeout
		/// </summary>
		public override void HandleTimeout()
		{
			base.HandleTimeout();
		}
		#endregion

		#region Helpers

		/// <summary>
		/// AssembleConsumerInfo - returns string of comma separated fields
		/// </summary>
		/// <returns></returns>
		private string AssembleConsumerInfo()
		{
			StringBuilder sb = new StringBuilder();
			IRow orderCustomer = null;
			string custId = "";

			string labels;
			// Media Support strings are used for labels

			// Formats sb with consumer phone info
            string vendOrdNbr = "";
            string ordernumber = "";
            string consLastName = "";
            string consFirstName = "";
            string consPh = "";

            string NetBrand = "";
            string originatingClient = "";
            int inputSource = 0;
            string NetPartnerParentOrderID = null;
            bool isReprint = false;
            string NetPaymentMethod = "";

            // All reads share one try. If any read throws, such as an unboxing cast when
            // inputsource or NetReprint does not hold an int or bool, the later reads keep their
            // defaults while the earlier ones still appear in the result.
            try
            {
                vendOrdNbr = BlockBuilderHelper.SafeGetString(this._BOOrder, "ExternalOrderNumber", "");
                ordernumber = BlockBuilderHelper.SafeGetString(this._BOOrder, "ordernumber", "");
                orderCustomer = (IRow)_BOOrder.GetChild("customer");

                consLastName = BlockBuilderHelper.SafeGetString(orderCustomer, "lastName", "");
                consFirstName = BlockBuilderHelper.SafeGetString(orderCustomer, "firstName", "");
                consPh = BlockBuilderHelper.SafeGetString(orderCustomer, "phone1", "");
                custId = BlockBuilderHelper.SafeGetString(orderCustomer, "customerid", "");

                NetBrand = BlockBuilderHelper.SafeGetString(_BOOrder, "NetBrand", "");
                originatingClient = BlockBuilderHelper.SafeGetString(_BOOrder, "originatingclient", "");
                inputSource = (int)this._BOOrder["inputsource"];
                // The default is null rather than empty because the split-order entry below tests
                // for null, not for length.
                NetPartnerParentOrderID = BlockBuilderHelper.SafeGetString(_BOOrder, "NetPartnerParentOrderID", null);
                isReprint = (bool)this._BOOrder["NetReprint"];
                NetPaymentMethod = BlockBuilderHelper.SafeGetString(_BOOrder, "PaymentMethod", "");
            }
            catch (Exception)
            {
            }

            // The comma is written before every field after the customer ID. When the ID is empty,
            // the result therefore starts with a comma; for example, only first name X and phone Y
            // gives ",X,Y".
            if (custId.Length > 0) 
                sb.Append(custId); //removing comma separator
            if (consFirstName.Length > 0)
            {
                sb.Append(",");
                sb.Append(consFirstName);
            }
            if (consLastName.Length > 0)
            {
                sb.Append(",");
                sb.Append(consLastName);
            }
            if (consPh.Length > 0)
            {
                sb.Append(",");
                sb.Append(consPh);

            }

            //
            // Display vendorOrderNumber
            //
            if (vendOrdNbr.Length > 0)
            {
                sb.Append(",");
                sb.Append(vendOrdNbr);
            }
			// Display Order number (replaces VendorInfo)
			if (ordernumber.Length > 0)
			{
				sb.Append(",");
				// Unlike the vendor number, the order number is prefixed with a media text label
				// and a space.
				labels = MediaSupport.Instance.GetTextString("Receipt.Crib.VendorOrderNumber");
				sb.Append(labels + " " + ordernumber);
			}
            //
            // Display NetBrand
            //
            if (NetBrand.Length > 0)
            {
                sb.Append(",");
                sb.Append(NetBrand);
            }
            //
            // Display Source
            if (originatingClient.Length > 0) 
            {
                  // This entry is the configured description of the numeric input source, falling
                  // back to "none", then a colon and the originating client. It is shown only when
                  // the client is non-empty; for example, an unconfigured source with client K
                  // gives "none:K".
                  string inputSourceDescription = Cfg.GetString("N2RReceipt\\InputSource", inputSource.ToString(), "none");
                  inputSourceDescription += ":" + originatingClient;
                  sb.Append(",");
                  sb.Append(inputSourceDescription);         
            }
            //
            // Display Split Order
            //
            if (NetPartnerParentOrderID != null)
            {
                  sb.Append(",");
                  // The entry is the split-order label, a space, then the parent order ID.
                  labels = MediaSupport.Instance.GetTextString("N2R.Receipt.SplitOrder");
                  sb.Append(labels + " " + NetPartnerParentOrderID);
            }
            //
            // Display Reprint
            //
            if (isReprint)
            {
                  sb.Append(",");
                  // For a reprint, only the label is appended, with no value after it.
                  labels = MediaSupport.Instance.GetTextString("N2R.Receipt.Reprint");
                  sb.Append(labels);
            }
            //
            // Display Payment method
            //
            if (NetPaymentMethod.Length > 0)
            {
                  sb.Append(",");
                  labels = MediaSupport.Instance.GetTextString("Receipt.N2R.PaymentMethod");
                  sb.Append(labels + " " + NetPaymentMethod);
            }

			// An order with no readable fields produces an empty string, never null.
			if (sb.Length > 0)
			{
				return sb.ToString();
			}
			else
			{
				return ""; // Nothing to display
			}
		}

		/// <summary>
		/// Unused
		/// </summary>
		/// <returns></returns>
		private string GetVendorInfo()
		{
				// This reads ordernumber through the row indexer, so a missing value throws on
				// ToString. The exception is logged and turned into a null result.
				try
				{
					string ordernumber = this._BOOrder["ordernumber"].ToString();
					return ordernumber;
				}
				catch (Exception ex)
				{
					_logger.LogErr("FormOmCompletedQueueN2RDetailsController::GetVendorInfo() - Exception={0}", ex.ToString());
					return null;
				}
		}

		/// <summary>
		/// GetProductInfo returns array of product info
		/// </summary>
		/// <returns></returns>
		private string[] GetProductInfo()
		{
			try
			{

				// Get product list
				N2RBlockBuilder n2rBlockBuilder = new N2RBlockBuilder();
				// FORMDISPLAY is passed as the builder's second argument. The returned list holds
				// the product description strings for the order as priced by _PC.
				ArrayList productList = n2rBlockBuilder.RetrieveProductDescriptionsEX(_PC, FORMDISPLAY);

				// Rework for finishing instructions next
				if (Net2RetailSettingsHelper.DisplayFinishingInstructions)
				{
					// Finishing-instruction lines are appended after the product lines only when
					// the Net2Retail setting enables them. A null list adds nothing.
					ArrayList finishingList = BlockBuilderHelper.BOFinishingInstructions(_BOOrder);
					
					if (finishingList != null)
						productList.AddRange(finishingList);
				}

				// Returning null instead of an empty array means the form receives null from
				// ProductInformation in this case.
				if (productList.Count == 0) // shouldn't ever happen, since order has at least one product
				{
					_logger.LogErr("GetProductInfo() - Empty Enumerator for products.");
					return null;
				}

				// Build simple array of strings
				string[] retList = new string[productList.Count];
				// Each entry is cast to string. A non-string element throws InvalidCastException,
				// which the catch logs and turns into a null result.
				for (int i = 0; i < productList.Count; i++)
				{
					retList[i] = (string)productList[i];
				}
				return retList;
			}
			catch (Exception ex)
			{
				_logger.LogErr("GetProductInfo() - Exception={0}", ex.ToString());
				return null;
			}
		}


		#endregion

		#region Private Data

		private int _orderID;

		/// <summary>
		/// The factory is bound to the slot-specific database chosen in EnteringForm.
		/// </summary>
		private IBOFactory _BOFactory;

		private IRow _BOOrder;

		/// <summary>
		/// The calculator is configured once in EnteringForm and reused by every GetProductInfo
		/// call.
		/// </summary>
		private PricingCalculator _PC;

		private LoggingHelper _logger;

		private const int FORMDISPLAY = 35;

		#endregion
	}
}
