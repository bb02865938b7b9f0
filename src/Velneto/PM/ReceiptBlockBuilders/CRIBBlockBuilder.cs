/*
 * Adds three named receipt lines to the kiosk receipt builder: a row of asterisks, a customer-ID
 * line and a claim line. DoBeginComposeReceipt caches the shopping cart from the block-builder
 * data. The customer-ID handler reads the cart's customerId attribute, while the claim handler
 * reads its value straight from the block-builder data. Each of those two lines is a localized
 * label, a space, then the value, laid out as text nodes in the current line format.
 */
using System;
using System.Collections;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.PM.AppObjects;

namespace Velneto.PM.ReceiptBlockBuilders
{
	/// <summary>
	/// Summary description for CRIBBlockBuilder.
	/// </summary>
	public class CRIBBlockBuilder : KioskBlockBuilder 
	{
		private IShoppingCart _cart;
		/// <summary>
		/// Shared source of localized label text, looked up by key in the language currently in
		/// use.
		/// </summary>
		private IMediaSupport _mm = MediaSupport.Instance;

		public CRIBBlockBuilder()
		{
		}

		protected override void AddLineHandlers()
		{
			// The base registrations run first, so whatever the base maps stays in place alongside
			// the three names added here.
			base.AddLineHandlers();

			_lineHandlerDelegates.Add("CribSeparator", new LineHandlerDelegate(CribSeparatorHandler));

			_lineHandlerDelegates.Add("CribCustomerID", new LineHandlerDelegate(this.CribCustomerIDHandler));

			_lineHandlerDelegates.Add("CribClaimID", new LineHandlerDelegate(this.CribClaimIDHandler));

		}
		
		protected override void DoBeginComposeReceipt()
		{
			// Cleared first, so a failed cast leaves null here rather than a cart from an earlier
			// receipt.
			_cart = null;
			try
			{
                _cart = (IShoppingCart)_blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];
			}
			catch (Exception)
			{
			}
		}

  
        private ArrayList CribCustomerIDHandler(string lineName)
		{
			ArrayList lineNodes = new ArrayList();
			string consumerId = "";
			// Stays empty if _cart is null or the call throws, and a null attribute also
			// concatenates as empty. Either way the line still prints as the label with a trailing
			// space.
			try
			{
				consumerId = (string) this._cart.GetCustomerAttribute("customerId");
			}
			catch (Exception)
			{
			}
			string label = this._mm.GetTextString("Receipt.Crib.ConsumerID", this._languageInUse);
			TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, label + " " + consumerId);
			lineNodes.AddRange(textNodes);

			return lineNodes;
		}

        private ArrayList CribClaimIDHandler(string lineName)
		{
			ArrayList lineNodes = new ArrayList();
			string claimId = "";
			try
			{
				// Read from the block-builder data, not the cart, so it does not depend on _cart
				// being set.
				claimId = (string) _blockBuilderData["crib-vendorOrderNumber"];
			}
			catch ( Exception )
			{
			}
			string label = this._mm.GetTextString("Receipt.Crib.VendorOrderNumber", this._languageInUse);
			TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, label + " "  + claimId );
			lineNodes.AddRange(textNodes);

			return lineNodes;
		}

		private ArrayList CribSeparatorHandler(string lineName)
		{
			ArrayList lineNodes = new ArrayList();

			string separator = "************************************************";
			TextLineNode[] textNodes = base.CreateTextNodes(_textLineAttributes._format, separator );
            lineNodes.AddRange(textNodes);
			return lineNodes;
		} 
	}
} 
