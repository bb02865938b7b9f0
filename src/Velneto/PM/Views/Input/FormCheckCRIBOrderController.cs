/*
 * Checks the online order whose id the customer entered, and either loads it into the session or
 * shows a dialog saying why it cannot be loaded. The constructor resolves the task session, the
 * "crib-orders" CRIBHelper and its device name. InitializeKioskFormView sorts the order into an
 * OrderStatuses value and a message key, and it loads the order at once when it is complete and
 * claimable. The dialog framework then calls GetMessageArgs, ShouldShowButton and
 * ThinkAndNavigate, and that last call uses the stored status and the pressed button to reload,
 * start over or cancel. Loading either claims the order remotely and refreshes the order business
 * object, or converts a local COS file into a shopping cart. Both paths create a new MIKE input
 * source collection under a please-wait dialog and merge the cart into it.
 */
using System;
using System.Collections;
using Microsoft.ApplicationBlocks.UIProcess;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Device;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;
using Velneto.PM.Common.Session;
using Velneto.PM.MIKEObjects;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.PM.ShoppingCart;
using Velneto.RetailPlatform.COSOrderConverter;
using Velneto.RetailPlatform.Gui.WPF;
using Velneto.RetailPlatform.RBMSupport;
using Velneto.PM.CommonForms; 

namespace Velneto.PM.Views.Input
{
    public class FormCheckCRIBOrderController : KioskFormController, CommonForms.FormDialog.IController, FormDialog.IController2, FormDialog.IController7
    {
        /// <summary>
        /// Outcome of the order check; it picks the message key in InitializeKioskFormView and the
        /// branch in ThinkAndNavigate and ShouldShowButton.
        /// </summary>
        private enum OrderStatuses {Available, Error, Processing, AlreadyProcessed, NoOrdersOnSystem, NoOrdersMatchId, NoOrderImportService, NA, NotClaimable}
        
        private LoggingHelper _logger = null;
        private string _orderId = null;
        /// <summary>
        /// False means no dialog is needed, and ThinkAndNavigate goes straight to ImagesFound.
        /// </summary>
        private bool _showForm = true;
        private OrderStatuses _orderStatus = OrderStatuses.NA;
        /// <summary>
        /// Placeholder key until InitializeKioskFormView chooses a real message.
        /// </summary>
        private string _formMsgKey = "Add your message here!";
        private CRIBHelper _cribHelper = null;
        private string _cribDevName = null;
        private IShoppingCart shoppingCart = null;
        /// <summary>
        /// Set true whenever a new message is chosen and cleared once GetMessageArgs has run;
        /// ResetSetupDone returns its negation.
        /// </summary>
        private bool _resetMessage = true;
        private PleaseWaitDialog _pleaseWaitBox = null;
        private ISession _session = null;
        /// <summary>
        /// Raw order status from CRIBHelper, mapped onto _orderStatus in InitializeKioskFormView.
        /// </summary>
        private CribStatus _cribHelperStatus = CribStatus.NA;

        /// <summary>
        /// The session must hold a "crib-orders" CRIBHelper; otherwise the as-cast gives null and
        /// the GetCribDeviceName call throws.
        /// </summary>
        public FormCheckCRIBOrderController(Navigator navigator)
            : base(navigator)
        {
            _logger = new LoggingHelper("FormCheckCRIBOrderController");

            _session = SessionManager.Instance.GetTaskSession(State.TaskId);
            _cribHelper = _session.GetBusinessObject("crib-orders") as CRIBHelper;
            _cribDevName = _cribHelper.GetCribDeviceName();
        }


        #region IController Methods

        public virtual ViewChange ShouldShowForm()
        {
            return ViewChange.Refresh;
        }

        public string[] GetMessageArgs()
        {
            // The message text is looked up by key, and {0} is replaced with the order id only for
            // the biometric already-done message, e.g. "... {0} ..." with order id A123 becomes
            // "... A123 ...".
            string[] msgArgs = new string[1] {MediaSupport.Instance.GetTextString(_formMsgKey)};
            if (msgArgs != null && msgArgs.Length > 0 && msgArgs[0].Contains("{0}") && _formMsgKey.CompareTo("Crib.WarnOrderDoneBiometric") == 0)
            {
                msgArgs[0] = msgArgs[0].Replace("{0}", _orderId);
            }
            _resetMessage = false;

            return msgArgs;
        }

        public bool ResetSetupDone()
        {
            bool resetSetup = !_resetMessage;
            return resetSetup;
        }

        /// <summary>
        /// Acts on the status stored by InitializeKioskFormView; when _showForm is false no dialog
        /// was needed and the order is treated as already loaded.
        /// </summary>
        public void ThinkAndNavigate(ViewSettings settings, int buttonpressed)
        {
            if (_showForm)
            {
                if (_orderStatus == OrderStatuses.NoOrdersOnSystem || _orderStatus == OrderStatuses.Error || _orderStatus == OrderStatuses.NoOrderImportService)
                {
                    this.StartOver();
                }
                else if (_orderStatus == OrderStatuses.AlreadyProcessed || _orderStatus == OrderStatuses.Processing)
                {
                    // Button index 1 is the continue choice; any other index is treated as
                    // changing the order id.
                    if (buttonpressed == 1) // okay to go
                    {
                        bool successfulLoad = LoadBatch();
                        if (successfulLoad)
                        {
                            ImagesFoundNav();
                        }
                        else
                        {
                            ShowOrderErrorDialog();
                            this.StartOver();
                        }
                    }
                    else // change ID
                    {
                        this.StartOver();
                    }
                }
                else if (_orderStatus == OrderStatuses.NoOrdersMatchId || _orderStatus == OrderStatuses.NotClaimable)
                {
                    base.Navigator.Navigate("cancel");
                }
            }
            else
            {
                ImagesFoundNav();
            }
        }

        public ViewChange InitializeKioskFormView()
        {
            try
            {
                // The order id must be in state; a missing id throws, and the catch below reports
                // it as the service being unavailable.
                if (!State.Contains("claim-online-orderid"))
                {
                    string errMsg = "FormCheckCRIBOrderController::InitializeKioskFormView: state variable claim-online-orderid not defined";
                    _logger.LogErr(errMsg);
                    throw (new Exception(errMsg));
                }

                // The presence of the "crib-use-remote" key alone decides whether LoadBatch uses
                // the remote claim or the COS converter.
                _cribHelper.UseRemote = State.Contains("crib-use-remote");

                /// first check the order import service
                if (!_cribHelper.IsCRIBDevHealthy())
                {
                    _orderStatus = OrderStatuses.NoOrderImportService;
                    _formMsgKey = "Crib.ErrServiceNotAvail";
                    _showForm = true;
                    _resetMessage = true;
                }
                else if (!_cribHelper.AnyCribOrders()) /// check to see if there are any orders
                {
                    _orderStatus = OrderStatuses.NoOrdersOnSystem;
                    _formMsgKey = "Crib.ErrOrderNone";
                    _showForm = true;
                    _resetMessage = true;
                }
                else
                {
                    // The order id is read only after the service health check and the any-orders
                    // check have passed.
                    _orderId = (string)State["claim-online-orderid"];

                    if (!_cribHelper.ValidateCustomerID(_orderId)) /// see if any orders match the id
                    {
                        _orderStatus = OrderStatuses.NoOrdersMatchId;
                        _formMsgKey = "Crib.ErrOrderNotFound";
                        _showForm = true;
                        _resetMessage = true;
                    }
                    else
                    {
                        // Read before the status checks so the already-done branch can switch to
                        // the biometric message.
                        bool isBiometric  = _cribHelper.IsBiometricIDPhotoOrder(_orderId);
                        // When CRIBHelper reports it is actively working on the order, no dialog
                        // is shown and ThinkAndNavigate goes to ImagesFound.
                        if (_cribHelper.ActivlyWorkingOnOrder(_orderId))
                        {
                            _showForm = false;
                            return ViewChange.Normal;
                        }
                        
                        _cribHelperStatus = _cribHelper.GetOrderStatus(_orderId);

                        // An order still in progress is shown to the customer as not found.
                        if (_cribHelperStatus == CribStatus.InProgress)
                        {
                            _orderStatus = OrderStatuses.NoOrdersMatchId;
                            _formMsgKey = "Crib.ErrOrderNotFound";
                            _showForm = true;
                            _resetMessage = true;
                        }
                        else if (_cribHelperStatus == CribStatus.Error) //in error
                        {
                            SendCribFailRBMAlert();
                            _orderStatus = OrderStatuses.Error;
                            _formMsgKey =  "Crib.ErrOrderInError";
                            _showForm = true;
                            _resetMessage = true;
                        }
                        else if (!_cribHelper.SupportsClaiming(_cribHelper.GetOrderIdCookie()))
                        {
                            _orderStatus = OrderStatuses.NotClaimable;
                            _formMsgKey = "Crib.ErrNotClaimable";
                            _showForm = true;
                            _resetMessage = true;
                        }
                        else if (_cribHelperStatus == CribStatus.Complete_And_Claimable) // ready to go
                        {
                            _orderStatus = OrderStatuses.Available;
                            // A claimable order is loaded right away; success skips the dialog,
                            // and failure raises an alert and shows the error message.
                            bool successfulLoad = LoadBatch();
                            if (successfulLoad)
                            {
                                _showForm = false;
                                return ViewChange.Normal;
                            }
                            else
                            {
                                SendCribFailRBMAlert();
                                _orderStatus = OrderStatuses.Error;
                                _formMsgKey = "Crib.ErrOrderInError";
                                _showForm = true;
                                _resetMessage = true;
                            }
                        }
                        else if (_cribHelperStatus == CribStatus.Claimed) // in progress
                        {
                            _orderStatus = OrderStatuses.Processing;
                            _formMsgKey = "Crib.WarnOrderProcessing";
                            _showForm = true;
                            _resetMessage = true;
                        }
                        else if (_cribHelperStatus == CribStatus.Complete) // did it already
                        {
                            _orderStatus = OrderStatuses.AlreadyProcessed;
                            _formMsgKey = "Crib.WarnOrderDone";
                            if (isBiometric)
                            {
                                // This key's text gets the order id substituted in GetMessageArgs.
                                _formMsgKey = "Crib.WarnOrderDoneBiometric";
                            }
                            _showForm = true;
                            _resetMessage = true;
                        }
                    }
                }
            }

            catch (Exception _err)
            {
                // Every exception, including a missing order id, becomes the service-unavailable
                // message; _resetMessage keeps whatever value it already had here.
                this._logger.LogErr("InitializeKioskFormView: Fatal error encountered. ERROR: " + _err.Message);
                _orderStatus = OrderStatuses.NoOrderImportService;
                _formMsgKey = "Crib.ErrServiceNotAvail";
                _showForm = true;
                return ViewChange.Refresh;
            }
            _showForm = true;
            return _showForm ? ViewChange.Refresh : ViewChange.Normal ;
        }

        public bool ShouldShowButton(int index, string labelKey)
        {
            bool showButton = true;
            
            if (index == 0)
            {
                // Button 0 appears only for Processing or AlreadyProcessed, the two statuses where
                // ThinkAndNavigate offers to load the order anyway; every other button index is
                // always shown.
                if (_orderStatus == OrderStatuses.Processing || _orderStatus == OrderStatuses.AlreadyProcessed)
                {
                    showButton = true;
                }
                else
                {
                    showButton = false;
                }

            }
            else
            {
                showButton = true;
            }

            return showButton;
        }
        #endregion

        #region Private methods

        private void GetCRIBOrderStatus()
        {
            _orderStatus = OrderStatuses.NA;
        }
        
        private void ShowOrderErrorDialog()
        {
            // Sends the RBM failure alert, then shows a modal dialog with a single OK button and
            // no auto-dismiss timeout.
            SendCribFailRBMAlert();
            KioskMessageWindowXL errWin = new KioskMessageWindowXL();
            errWin.ButtonDatabaseKeys = "Dialog.Button.OK";
            errWin.LabelDatabaseKeys = "Common.OK";
            errWin.AutoDismissButtonIndex = 0;
            errWin.AutoDismissSeconds = 0;  // turn timeout off
            errWin.MessageDatabaseKey = "Crib.ErrOrderInError";
            errWin.BackgroundDatabaseKey = "Dialog.Background.Alert";
            errWin.ShowDialog();
        }

        private void ShowSomeProdChangedDialog(int count)
        {
            // The count is substituted into the message text, e.g. 3 shows that three products
            // were converted.
            string[] args = new string[1] {count.ToString()};
           
            KioskMessageWindowXL errWin = new KioskMessageWindowXL();
            errWin.ButtonDatabaseKeys = "Dialog.Button.OK";
            errWin.LabelDatabaseKeys = "Common.OK";
            errWin.AutoDismissButtonIndex = 0;
            errWin.AutoDismissSeconds = 0;  // turn timeout off
           
            errWin.MessageDatabaseKey = MediaSupport.Instance.GetTextStringSubst("Crib.WarnSomeProductsConverted", args);
            errWin.BackgroundDatabaseKey = "Dialog.Background.Info";
            errWin.ShowDialog();
        }

        // will return false if any error found
        private bool LoadBatch()
        {
             // UseRemote was set from state in InitializeKioskFormView, and both paths return
             // false on any failure.
             if (!_cribHelper.UseRemote)
            {
                return LoadBatchViaCosConverter();
            }
            else
            {
                return LoadBatchViaRemoteCribService();
            }
        }

		// Will return false if any error found
        private bool LoadBatchViaRemoteCribService()
        {
            // Every early return below closes the please-wait dialog before returning false.
            MyPleaseWaitDialog = "FormOutputProgress.Instructions";

            MIKE mike = _session.GetBusinessObject("mike") as MIKE;
            Hashtable st = (Hashtable)_session.GetBusinessObject("session-state");
            IOrderAccessor orderAccessor = (IOrderAccessor)_session.GetBusinessObject("order-accessor");

            // The helper is given the business-object order id, cast to int, before the
            // synchronous remote claim runs.
            _cribHelper.BoOrderId = (int)orderAccessor.Order.Id;

            ///--------- remote call;
            _cribHelper.BeginClaimingOrderSynchronous();
            ///-------------------

            if (!orderAccessor.RefreshOrder())
            {
                // A failed refresh is only logged, and loading continues with the order as it is
                // in memory.
                this._logger.LogErr("LoadBatchViaRemoteCribService: could refresh in-memory order BO. Pricing may be wrong");
            }

           // The collection name is the configured prefix plus the number of existing collections,
           // e.g. prefix "source-collection" with 2 existing gives "source-collection2", so each
           // load gets a new name.
           string inputSourceCollectionString = Velneto.RetailPlatform.Config.Cfg.GetString("InputSource", "SourceCollectionString", "source-collection");
            string numberSCName = "0";
            string[] inputSCArr = mike.EnumInputSourceCollections();
            if (inputSCArr != null)
            {
                numberSCName = inputSCArr.Length.ToString();
            }
            string scName = inputSourceCollectionString + numberSCName;

            st["current-input-source-collection"] = scName;

            // ControllerLogoutIPR reads this entry to find the Wi-Fi capture device at logout.
            st["current-capture-device"] = _cribDevName;
            st["removable-media-used"] = "false";
            st["crib-host"] = _cribHelper.GetCribHost();

            try 	// to create a new input source collection. If one exists already, the MIKE class will throw an exception
            {
                mike.CreateInputSourceCollection(scName, true, true, _cribHelper.GetCribDevice());
                this._logger.LogInfo("LoadBatchViaRemoteCribService - New input source collection was created: " + scName);
            }
            catch (Exception e)
            {
                this._logger.LogErr("LoadBatchViaRemoteCribService - Exception creating new input source collection: " + scName + ". Exception message = " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            KpkShoppingCart sc = null;
            bool loaded = false;
            try 
            {
                sc = new KpkShoppingCart();
                // The cart is built from the order that was just claimed and refreshed.
                loaded = sc.LoadFromOrderSynchronously(orderAccessor.Order);
            }
            catch (Exception e)
            {
                this._logger.LogErr("LoadBatchViaRemoteCribService - Exception loading ShoppingCart from BO Exception message = " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            if (loaded)
            {
                try
                {
                    // After the merge, the cart is also stored in the session and given to the
                    // pricing helper, so prices are computed from it.
                    mike.MergeShoppingCart(sc, scName, (string)this.State["application-name"], "N2R");
                    mike.CleanupOrderFilesOverride = false;

                    _session.AddBusinessObjectData("shopping-cart", sc);

                    PricingHelper pricingHelper = (PricingHelper)_session.GetBusinessObject("pricing-helper");
                    pricingHelper.ShoppingCart = sc;
                }
                catch (Exception e)
                {
                    this._logger.LogErr("LoadBatchViaRemoteCribService - Exception with _mike.MergeShoppingCart(). " + e.Message);
                    MyPleaseWaitDialog = null;
                    return (false);
                }
            }
            else
            {
                this._logger.LogErr("LoadBatchViaRemoteCribService - ShoppingCart could not be loaded from BO");
                MyPleaseWaitDialog = null;
                return (false);
            }

            System.Threading.Thread.Sleep(500);

            MyPleaseWaitDialog = null;
            return (true);
        }

        // Will return false if any error found
        private bool LoadBatchViaCosConverter()
        {
            ICOSOrderConverter2 cosObj = null;
            string cosFileName = null;
            IDevice cribDevice = null;
            // Passed to the converter as its preferred receipt type.
            string[] preferredReceiptTypes = new string[1] { "4x6-zalsalio-summary-card" };
            object numCoverted = null;

            // The claim begins before the order-id cookie is read, and that cookie is later used
            // to locate the COS file; a failure further down returns false without further calls
            // to the helper.
            _cribHelper.BeginClaimingOrder();

            string orderIdCookie = _cribHelper.GetOrderIdCookie();

            MyPleaseWaitDialog = "FormOutputProgress.Instructions";

            MIKE mike = _session.GetBusinessObject("mike") as MIKE;
            Hashtable st = (Hashtable)_session.GetBusinessObject("session-state");
                           
            string inputSourceCollectionString = Velneto.RetailPlatform.Config.Cfg.GetString("InputSource", "SourceCollectionString", "source-collection");
            string numberSCName = "0";
            string[] inputSCArr = mike.EnumInputSourceCollections();
            if (inputSCArr != null)
            {
                numberSCName = inputSCArr.Length.ToString();
            }
            string scName = inputSourceCollectionString + numberSCName;

            st["current-input-source-collection"] = scName;

            st["current-capture-device"] = _cribDevName;

            IDevice tempDev = Velneto.RetailPlatform.DeviceManager.DeviceManager.Instance.GetDevice(_cribDevName);
            // Records whether the CRIB device implements IRemovableMedia.
            if (tempDev is Velneto.RetailPlatform.Device.IRemovableMedia)
            {
                st["removable-media-used"] = "true";
            }
            else
            {
                st["removable-media-used"] = "false";
            }

            try
            {
                cribDevice = _cribHelper.GetCribDevice();
            }
            catch (Exception e)
            {
                this._logger.LogErr("FormCheckCRIBOrderController::LoadBatch - Exception getting the Crib Device,  Exception message = " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            try 	// to create a new input source collection. If one exists already, the MIKE class will throw an exception
            {
                mike.CreateInputSourceCollection(scName, true, true, cribDevice);
                this._logger.LogInfo("FormCheckCRIBOrderController::LoadBatch - New input source collection was created: " + scName);
            }
            catch (Exception e)
            {
                this._logger.LogErr("FormCheckCRIBOrderController::LoadBatch - Exception creating new input source collection: " + scName + ". Exception message = " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            try		// To get the cos through COSObject
            {
                cosFileName = _cribHelper.GetTheCOSFilename(orderIdCookie);
            }
            catch (Exception ee)
            {
                this._logger.LogErr("FormCheckCRIBOrderController::LoadBatch - Exception with GetCOSFileName(). OrderIdCookie: " + orderIdCookie + "  Exception: " + ee.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            try		// To get the cos through COSObject
            {
                cosObj = new COSOrderConverter();

                // A false result from Init is turned into an exception, so every converter failure
                // goes through the same catch and log.
                bool tempInt = cosObj.Init();

                if (tempInt == false)
                {
                    throw (new Exception("COSOrderConverter failed to initialize."));
                }

                cosObj.SetPropertyValue(PROPERTY_KEYS.PROPKEY_ALT_SUBP_SIZES, "thermal");
                cosObj.SetPropertyValue(PROPERTY_KEYS.PROPKEY_STRICT_SUBP_SELECT, false);
                cosObj.SetPropertyValue(PROPERTY_KEYS.PROPKEY_PREFERRED_RECEIPT_TYPES, preferredReceiptTypes);
                cosObj.SetPropertyValue(PROPERTY_KEYS.PROPKEY_EVENT_NAME_SUPPLIER, "CRIB");

                // The counter starts at 0 and is read back after conversion to learn how many
                // products were swapped for 4x6 prints.
                numCoverted = 0;
                cosObj.SetPropertyValue(PROPERTY_KEYS.PROPKEY_NUM_CONVERTED, numCoverted);

                int theRetVal = (int)cosObj.GetCOSFileData(cosFileName);
                // Any nonzero return from GetCOSFileData counts as failure.
                if (theRetVal != 0)
                {
                    throw (new Exception("COSOrderConverter.GetCOSFileData failed. COS file name: " + cosFileName));
                }
                shoppingCart = cosObj.CreateShoppingCart();
                if (shoppingCart == null)
                {
                    throw (new Exception("COSOrderConverter.CreateShoppingCart failed."));
                }
            }
            catch (Exception e)
            {
                this._logger.LogErr("FormCheckCRIBOrderController::LoadBatch - Exception with COSOrderConverter. " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }

            cosObj.GetPropertyValue(PROPERTY_KEYS.PROPKEY_NUM_CONVERTED, ref numCoverted);
            // A positive count shows an information dialog while the please-wait dialog is still
            // up.
            if ((int)numCoverted > 0)
            {
                this._logger.LogInfo("FormCheckCRIBOrderController::LoadBatch - Some Products were converted to 4x6 because the destination could not be found for the original product. # or Converted Products = " + ((int)numCoverted).ToString());
                ShowSomeProdChangedDialog((int)numCoverted);
            }
            
            try // to load up the shopping cart.
            {
                // Here the last argument is null, where the remote path passes "N2R"; this path
                // keeps the cart only in the shoppingCart field and does not add it to the session
                // or the pricing helper.
                mike.MergeShoppingCart(shoppingCart, scName, (string)this.State["application-name"], null);
            }
            catch (Exception e)
            {
                this._logger.LogErr("FormCheckCRIBOrderController::LoadBatch - Exception with _mike.MergeShoppingCart(). " + e.Message);
                MyPleaseWaitDialog = null;
                return (false);
            }
            
            System.Threading.Thread.Sleep(1000);

            MyPleaseWaitDialog = null;

            return (true);
        }

        private void StartOver()
        {
            this.HandleStartOver();
        }

        private void ImagesFoundNav()
        {
            this.Navigate("ImagesFound");
        }

        /// <summary>
        /// Set-only: a non-null text key opens a new please-wait dialog with that label, and null
        /// hides and disposes the current dialog if there is one.
        /// </summary>
        private string MyPleaseWaitDialog
        {
            set 
            {
                if (value != null)
                {
                    _pleaseWaitBox = new PleaseWaitDialog();
                    _pleaseWaitBox.SetLabelText(value);
                    _pleaseWaitBox.SetLabelFontCategory(TextCategory.Instructions);
                    _pleaseWaitBox.Visible = true;
                    _pleaseWaitBox.Update();
                }
                else if (_pleaseWaitBox != null)
                {
                    _pleaseWaitBox.Visible = false;
                    _pleaseWaitBox.Dispose();
                    _pleaseWaitBox = null;
                }
            }
        }


		private void SendCribFailRBMAlert()
		{
			// Writes an order-failure alert, waits two seconds, then writes a device-found alert
			// with empty text; the wait blocks the calling thread.
			RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "ORDER_FAIL", "Order Failed", "Crib.ErrOrderInError");
            System.Threading.Thread.Sleep(2000);
			RBMHelper.WriteComponentAlertMsgFile(RBMHelper.GetRBMAlertSourceName("KPK_SYS"), "DV_ST1", "Device Found", "");
        }


        #endregion

    }
}
