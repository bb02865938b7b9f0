using System;
using System.Collections.Generic;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;

using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.PM.EnablerManagement;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.LabOrderIDGen;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// Receipt block builder for lab, gifting and tracking order IDs.
    /// </summary>
    public class LabBlockBuilder : KioskBlockBuilder
    {
        bool _pricingEnabled = false;
        IMediaSupport _mm = MediaSupport.Instance;
        private IShoppingCart _cart;

        private bool _existsLabProducts = false;
        private bool _existsGiftingProducts = false;
        private bool _existsApexProducts = false;
        private bool _existsHubProducts = false;
        private int _orderID = 0;
        private String _currentLab = "";

        private BlockBuilderHelper _bbhelper = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="LabBlockBuilder"/> class.
        /// </summary>
        public LabBlockBuilder()
        {

        }


        #region Overriden Methods


        /// <summary>
        /// Add handlers for all the lines this derivative is capable of
        /// </summary>
        protected override void AddLineHandlers()
        {

            base.AddLineHandlers();

            _lineHandlerDelegates.Add("LabOrderID", new LineHandlerDelegate(LabOrderIDHandler));
            _lineHandlerDelegates.Add("LabCustomerID", new LineHandlerDelegate(LabCustomerIDHandler));
            _lineHandlerDelegates.Add("LabKioskID", new LineHandlerDelegate(LabKioskIDHandler));
            _lineHandlerDelegates.Add("GiftingOrderID", new LineHandlerDelegate(GiftingOrderIDHandler));


        }

        protected override void DoBeginComposeReceipt()
        {
            _bbhelper = new BlockBuilderHelper(_blockBuilderData);
            _pricingEnabled = BlockBuilderHelper.IsPricingEnabled();
            _existsLabProducts = false;
            _cart = null;
            try
            {
                _cart = (IShoppingCart)_blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];

                _existsLabProducts = _bbhelper.ExistsLabProducts;
                _existsGiftingProducts = _bbhelper.ExistsGiftingProducts;
                _existsApexProducts = _bbhelper.ExistsAPEXProducts;
                _existsHubProducts = _bbhelper.ExistsHubProducts;
            }
            catch (Exception)
            { }

            _orderID = 0;
            try
            {
                _orderID = (int)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];
            }
            catch (Exception)
            { }

            //let's not default to DLS if we can't figure out what lab it
            //is but instead default to DLS only when there is
            //there are no Lab products

            if (_existsLabProducts)
            {
                _currentLab = BlockBuilderHelper.GetLab(_cart);
            }
            else
            {
                _currentLab = "DLS";
            }


            if (!_existsLabProducts)
            {
                try
                {
                    State controllerState = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
                    if (BlockBuilderHelper.isFilmDropOffapp(controllerState))
                    {
                        _existsLabProducts = true;
                        _currentLab = "DLS";
                    }
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Handler for "LabOrderID" line.
        /// </summary>
        /// <param name="lineName">Name of the line being handled.</param>
        /// <returns>Textlines associated the LabOrderID.  Empty array if Lab products do not exist.</returns>
        ArrayList LabOrderIDHandler(string lineName)
        {
            ArrayList textLines = new ArrayList();
            if (_existsLabProducts || _existsGiftingProducts)
            {
                string customerId = "";
                try
                {
                    customerId = (string)_cart.GetCustomerAttribute("customerId");
                }
                catch (Exception)
                {
                }

                String customerIDText = _mm.GetTextString("Receipt.OrderID", _languageInUse);
                if (EnablerManager.IsDeviceEnabled("APEX"))
                {
                    customerIDText = _mm.GetTextString("Receipt.Crib.ConsumerID", _languageInUse );
                }

                TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, customerIDText + " " + customerId);
                textLines.AddRange(nodes);
            }
            return textLines;
        }

        /// <summary>
        /// Handler for "LabKioskID" line.
        /// </summary>
        /// <param name="lineName">Name of the line being handled.</param>
        /// <returns>Textlines associated the LabKioskID.  Empty array if Lab products do not exist or if the device is not APEX.</returns>
        ArrayList LabKioskIDHandler(string lineName)
        {
            ArrayList textLines = new ArrayList();
            if (EnablerManager.IsDeviceEnabled("APEX") && (_existsApexProducts))
            {
                String orderIdText = _mm.GetTextString("Receipt.OrderID", _languageInUse);

                string orderId = "";
                if (_blockBuilderData.Contains(BlockBuilderHelper.PCM_ORDERID))
                {

                    LabOrderIDFactory labFactory = new LabOrderIDFactory();
                    ILabOrderIDGenerator labgen = labFactory.GetLabOrderIDGen(_currentLab);
                    orderId = labgen.GetLabOrderID(_orderID);
                }
                else
                {
                    String ourTableOrderId = string.Format("{0:0000000000}", _orderID);
                    orderId = PrintReleaseHelper.AbbreviateOrderId(ourTableOrderId);
                }

                TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, orderIdText + " " + orderId);
                textLines.AddRange(nodes);
            }
            return textLines;
        }

        /// <summary>
        /// Handler for "LabCustomerID" line.
        /// </summary>
        /// <param name="lineName">Name of the line being handled.</param>
        /// <returns>Textlines associated the LabCustomerID.  Empty array if Lab products do not exist.</returns>
        ArrayList LabCustomerIDHandler(string lineName)
        {
            ArrayList textLines = new ArrayList();
            if (_existsLabProducts && (!_blockBuilderData.Contains(BlockBuilderHelper.PCM_ORDERID)))
            {
                string labTrackingNumber = _mm.GetTextString("Receipt.TrackingNumber", _languageInUse);


                LabOrderIDFactory labFactory = new LabOrderIDFactory();
                ILabOrderIDGenerator labgen = labFactory.GetLabOrderIDGen(_currentLab);
                String orderId = labgen.GetLabOrderID(_orderID);

                TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, labTrackingNumber + " " + orderId);
                textLines.AddRange(nodes);
            }

            return textLines;

        }

        /// <summary>
        /// Handler for "GiftingOrderID" line.
        /// </summary>
        /// <param name="lineName">Name of the line being handled.</param>
        /// <returns>Textlines associated the GiftingOrderID.  
        /// Either "Gifting Order ID" + order ID (if existing gifting products) or 
        /// tracking number text + order ID (if Hub products)
        /// Empty array if Gifting products and Hub products do not exist.</returns>
        ArrayList GiftingOrderIDHandler(string lineName)
        {
            ArrayList textLines = new ArrayList();
            if (_existsGiftingProducts || _existsHubProducts)
            {
                LabOrderIDFactory labFactory = new LabOrderIDFactory();
                ILabOrderIDGenerator labgen = labFactory.GetLabOrderIDGen(_existsGiftingProducts ? "EIA" : "HUB");
                String orderId = labgen.GetLabOrderID(_orderID);
                String textString = _mm.GetTextString(_existsGiftingProducts? "Receipt.GiftingOrderID":"Receipt.TrackingNumber", _languageInUse);
                TextLineNode[] nodes = this.CreateTextNodes(_textLineAttributes._format, textString + " " + orderId);
                textLines.AddRange(nodes);
            }
            return textLines;
        }

        #endregion

    }
}
