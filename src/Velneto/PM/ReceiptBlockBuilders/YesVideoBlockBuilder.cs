/*
 * Prints the YesVideo section of a receipt: each named receipt line is mapped to a handler that
 * reads the shopping cart, the controller state or fixed localized text and returns a list of text
 * or barcode nodes. DoBeginComposeReceipt caches the cart, the state and the sample flag from
 * _blockBuilderData, and every handler reads those cached fields. Most handlers go through
 * CreateLineHandler or CreateLineHandlerWithData, which look up a localized label and append a
 * value unless the receipt is a sample. The tracking barcode handler also builds an external
 * reference id, writes it back into the controller state and saves it on the order record.
 */
using Microsoft.ApplicationBlocks.UIProcess;
using System;
using System.Collections;
using System.Text;
using Velneto.PM.AppObjects;
using Velneto.RetailPlatform.LabOrderIDGen;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.ShoppingCart;
using Velneto.RetailPlatform.BusinessObjects;
using Velneto.PM.EnablerManagement;

namespace Velneto.PM.ReceiptBlockBuilders
{
    /// <summary>
    /// YesVideo specific block builder that has a number of line handlers related to the YesVideo workflow.
    /// </summary>
    public class YesVideoBlockBuilder : KioskBlockBuilder
    {
        /// <summary>
        /// Source of localized receipt text; every label below is fetched through GetTextString
        /// with the current receipt language.
        /// </summary>
        private IMediaSupport _mm = Velneto.RetailPlatform.Media.MediaSupport.Instance;
        private BlockBuilderHelper _bbhelper;
        /// <summary>
        /// Controller state read by most handlers through string keys; it stays null if the lookup
        /// in DoBeginComposeReceipt fails, and the handlers then fall into their catch blocks.
        /// </summary>
        private State _state;
        /// <summary>
        /// When true, value-based handlers print only their label, and the customer and tracking
        /// handlers return null instead of a list.
        /// </summary>
        private bool _isSample;
        private IShoppingCart _cart;
        protected LoggingHelper _logger;

        /// <summary>
        /// Barcode attribute name passed to GetAlternateBarcodeAttributes when building the item
        /// barcode.
        /// </summary>
        private string ITEM_BARCODE = "ItemBarcode";
        private string ITEM_BARCODE_128 = "ItemBarcode128";

        public YesVideoBlockBuilder()
        {
            _logger = new LoggingHelper("YesVideoBlockBuilder");
        }

        /// <summary>
        /// Handlers read the fields set here, so this must run before any line is composed. The
        /// state lookup has its own try so that a bad state entry still leaves _cart and _bbhelper
        /// assigned; only a failure outside it resets both cart and state to null.
        /// </summary>
        protected override void DoBeginComposeReceipt()
        {
            try
            {
                _bbhelper = new BlockBuilderHelper(_blockBuilderData);
                _cart = (IShoppingCart)_blockBuilderData[BlockBuilderHelper.SHOPPING_CART_KEY];
                try
                {
                    _state = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
                }
                catch (Exception ex)
                {
                    _logger.LogErr("Exception getting state information " + ex.ToString());
                }
            }
            catch (Exception ex)
            {
                _logger.LogErr("EXCEPTION on Begin Compose YesVideoBlockBuilder receipt " + ex.ToString());
                _cart = null;
                _state = null;
            }
            try
            {
                // A missing entry or one that is not a boxed Boolean throws, and the catch treats
                // the receipt as a normal, non-sample one.
                _isSample = (Boolean)_blockBuilderData[BlockBuilderHelper.SAMPLE_RECEIPT];
            }
            catch (Exception)
            {
                _isSample = false;
            }
        }
        /// <summary>
        /// Add this blockbuilder's line handlers to the line handler base class dictionary
        /// </summary>
        protected override void AddLineHandlers()
        {
            // Base handlers are registered first, so the YesVideo names below sit in the same
            // table as the shared kiosk line names.
            base.AddLineHandlers();
            _lineHandlerDelegates.Add("EstimateDisclaimer", new LineHandlerDelegate(this.EstimateDisclaimerLineHandler));
            _lineHandlerDelegates.Add("YesVideoCustomerFullName", new LineHandlerDelegate(this.YesCustomerFullNameLineHandler));
            _lineHandlerDelegates.Add("YesVideoEmailAddress", new LineHandlerDelegate(this.YesCustomerEmailLineHandler));
            _lineHandlerDelegates.Add("YesVideoPhoneNumber", new LineHandlerDelegate(this.YesCustomerPhoneLineHandler));
            _lineHandlerDelegates.Add("ConsumerIdClaimNumber", new LineHandlerDelegate(this.ConsumerIdClaimNumberHandler));
            _lineHandlerDelegates.Add("YesVideoInputType", new LineHandlerDelegate(this.YV_InputTypeLineHandler));
            _lineHandlerDelegates.Add("YesVideoTitle", new LineHandlerDelegate(this.TitleLineHandler));
            _lineHandlerDelegates.Add("YesVideoDVDTheme", new LineHandlerDelegate(this.DVDThemeLineHandler));
            _lineHandlerDelegates.Add("YesVideoDVDMusic", new LineHandlerDelegate(this.DVDMusicLineHandler));
            _lineHandlerDelegates.Add("YesVideoSequence", new LineHandlerDelegate(this.YesVideoSequenceLineHandler));
            _lineHandlerDelegates.Add("YesVideoCaptureAllFootage", new LineHandlerDelegate(this.CaptureAllFootageLineHandler));
            // The "YesVideoOrderBarcode" line is served by TrackingBarcodeLineHandler, which
            // builds and saves the external reference id.
            _lineHandlerDelegates.Add("YesVideoOrderBarcode", new LineHandlerDelegate(this.TrackingBarcodeLineHandler));
            _lineHandlerDelegates.Add("YesVideoInstructions", new LineHandlerDelegate(this.InstructionsLineHandler));
            _lineHandlerDelegates.Add("YV_SourceNumber", new LineHandlerDelegate(this.NumberOfSourceItemsLineHandler));
            _lineHandlerDelegates.Add("YV_Footage", new LineHandlerDelegate(this.YesVideoTotalFootageLineHandler));

            _lineHandlerDelegates.Add("YesVideoContactInfo", new LineHandlerDelegate(YesVideoContactInfoLineHandler));
            _lineHandlerDelegates.Add("YesVideoImportantInstructions", new LineHandlerDelegate(ImportantInstructionsLineHandler));

        }

        /// <summary>
        /// Prints the "Receipt.OrderID" label followed by the cart's "customerId" attribute. There
        /// is no sample check here, and a failed lookup leaves the id empty, so the label is
        /// printed followed by a trailing space.
        /// </summary>
        private ArrayList ConsumerIdClaimNumberHandler(string lineName)
        {
            ArrayList lines = new ArrayList();
            string claimNumber = "";
            try
            {
                claimNumber = (string)_cart.GetCustomerAttribute("customerId");
            }
            catch (Exception)
            { }
            string label = _mm.GetTextString("Receipt.OrderID", _languageInUse);
            TextLineNode[] textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label + " " + claimNumber });
            lines.AddRange(textNodes);
            return lines;
        }

        private ArrayList TitleLineHandler(string lineName)
        {
            return CreateLineHandler("YesVideo.Title", "dvdTitleText");
        }
        /// <summary>
        /// The state value is read once only to test whether it is present; CreateLineHandler reads
        /// it again to print it. A missing theme gives an empty list, so no line appears.
        /// </summary>
        private ArrayList DVDThemeLineHandler(string lineName)
        {
            string value = null;
            try
            {
                value = (string)_state["themeType"];
            }
            catch (Exception)
            { }
            if (value != null)
            {
                return CreateLineHandler("YesVideo.Theme", "themeType");
            }
            else
            {
                return new ArrayList();
            }
        }
        /// <summary>
        /// When the music choice is the original-audio key, the key plus ".reciept" is looked up as
        /// localized text and written back into the state so CreateLineHandler prints that text.
        /// Because the state now holds the translated text, a second call no longer matches and
        /// prints it as is. A missing entry makes value.Equals throw, and the catch returns an
        /// empty list.
        /// </summary>
        private ArrayList DVDMusicLineHandler(string lineName)
        {
            string value = null;
            try
            {
                value = (string)_state["BkgdMusic"];
                if (value.Equals("YesVideo.FormYesMusic.UseOrigAudio"))
                {
                    value += ".reciept";
                    value = _mm.GetTextString(value, _languageInUse);
                    _state["BkgdMusic"] = value;
                }
            }
            catch (Exception)
            {
                return new ArrayList();
            }
            // Both null and empty text suppress the line.
            if ((value != null) && (value.Length != 0))
            {
                return CreateLineHandler("YesVideo.Music", "BkgdMusic");
            }
            else
            {
                return new ArrayList();
            }
        }
        /// <summary>
        /// Prints the viewing order only when the state holds a "YES_ViewingOrder" entry; otherwise
        /// no line is returned.
        /// </summary>
        private ArrayList YesVideoSequenceLineHandler(string lineName)
        {
            string value = null;
            try
            {
                value = (string)_state["YES_ViewingOrder"];
            }
            catch (Exception)
            { }
            if (value != null)
            {
                return CreateLineHandler("YesVideo.Sequence", "YES_ViewingOrder");
            }
            else
            {
                return new ArrayList();
            }
        }
        /// <summary>
        /// Footage is printed only for the "MovieFilmToDVD" input type, using the
        /// "YesInputQuantity" state value; a missing input type throws on the cast-and-compare and
        /// yields an empty list.
        /// </summary>
        private ArrayList YesVideoTotalFootageLineHandler(string lineName)
        {
            try
            {
                if (((string)_state["inputType"]).Equals("MovieFilmToDVD"))
                {
                    return CreateLineHandler("YesVideo.Footage", "YesInputQuantity");
                }
                else
                {
                    return new ArrayList();
                }
            }
            catch (Exception)
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Same pattern as the theme line: presence of "CaptureAllFootage" in state decides whether
        /// the line is printed.
        /// </summary>
        private ArrayList CaptureAllFootageLineHandler(string lineName)
        {
            string value = null;
            try
            {
                value = (string)_state["CaptureAllFootage"];
            }
            catch (Exception)
            { }
            if (value != null)
            {
                return CreateLineHandler("YesVideo.CaptureAllFootage", "CaptureAllFootage");
            }
            else
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// The stored input type is itself a media key, so it is translated before printing; for
        /// example a state value of "HomeVideoToDVD" is printed as whatever localized text that key
        /// maps to.
        /// </summary>
        private ArrayList YV_InputTypeLineHandler(string lineName)
        {
            string value = null;
            try
            {
                value = (string)_state["inputType"];
                value = _mm.GetTextString(value, _languageInUse);
            }
            catch (Exception)
            {
                // If reading or translating fails, this falls back to printing the raw state value
                // through CreateLineHandler, which yields just the label and an empty value when
                // the state cannot be read.
                return CreateLineHandler("YesVideo.Service", "inputType");
            }

            if ((value != null) && (value.Length != 0))
            {
                return CreateLineHandlerWithData("YesVideo.Service", value);
            }
            else
            {
                return new ArrayList();
            }
        }

        /// <summary>
        /// Prints the same service line as the input type fallback, using the raw "inputType" state
        /// value.
        /// </summary>
        private ArrayList YV_OrderBarcodeLineHandler(string lineName)
        {
            return CreateLineHandler("YesVideo.Service", "inputType");
        }

        /// <summary>
        /// Chooses the quantity label from the input type and appends "TotalSourceItemsSubmitted".
        /// The five recognized types each have their own label key; for example "35mmSlidesToDVD"
        /// selects "YesVideo.Attributes.InputQty.Slides".
        /// </summary>
        private ArrayList NumberOfSourceItemsLineHandler(string lineName)
        {
            ArrayList lines = new ArrayList();
            string value = "";
            string MediaStringKey = "";

            try
            {
                if (((string)_state["inputType"]).Equals("MovieFilmToDVD"))
                {
                    MediaStringKey = "YesVideo.Attributes.InputQty.Film";
                }
                else if (((string)_state["inputType"]).Equals("35mmSlidesToDVD"))
                {
                    MediaStringKey = "YesVideo.Attributes.InputQty.Slides";
                }
                else if (((string)_state["inputType"]).Equals("PhotoPrintsToDVD"))
                {
                    MediaStringKey = "YesVideo.Attributes.InputQty.Prints";
                }
                else if (((string)_state["inputType"]).Equals("HomeVideoToDVD"))
                {
                    MediaStringKey = "YesVideo.Attributes.InputQty.Videotape";
                }
                else if (((string)_state["inputType"]).Equals("ImagesToDVD"))
                {
                    MediaStringKey = "YesVideo.Attributes.InputQty.Images";
                }
                // Reached only if the input-type comparisons do not throw, so a missing input type
                // also leaves the count empty.
                value = (string)_state["TotalSourceItemsSubmitted"];
            }
            catch (Exception)
            { }
            string label = _mm.GetTextString(MediaStringKey, _languageInUse);
            TextLineNode[] textNodes = null;
            if (_isSample)
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label });
            }
            else
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label + " " + value });
            }
            lines.AddRange(textNodes);
            return lines;
        }

        /// <summary>
        /// The three fixed-text handlers pass empty data, so a non-sample receipt prints the label
        /// followed by a single trailing space.
        /// </summary>
        private ArrayList InstructionsLineHandler(string lineName)
        {
            return CreateLineHandlerWithData("YesVideo.InvoiceInstrctions", "");
        }

        private ArrayList YesVideoContactInfoLineHandler(string lineName)
        {
            return CreateLineHandlerWithData("YesVideo.ImportantContactInfo", "");
        }

        private ArrayList ImportantInstructionsLineHandler(string lineName)
        {
            return CreateLineHandlerWithData("YesVideo.ImportantInvoiceInstrctions", "");
        }

        /// <summary>
        /// Like CreateLineHandler but always reads "YesVideoOrderNumber" and ends the value with a
        /// hyphen; for example order number "5521" prints as "&lt;label&gt; 5521-".
        /// </summary>
        private ArrayList CreateReferenceOrderStoreLineHandler(string LabelKey)
        {
            string stateDataKey = "YesVideoOrderNumber";
            ArrayList lines = new ArrayList();
            string value = "";
            try
            {
                value = (string)_state[stateDataKey];
            }
            catch (Exception)
            { }
            string label = _mm.GetTextString(LabelKey, _languageInUse);
            TextLineNode[] textNodes = null;
            if (_isSample)
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label });
            }
            else
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label + " " + value + "-" });
            }
            lines.AddRange(textNodes);
            return lines;
        }

        /// <summary>
        /// Shared builder for most value lines: prints "&lt;label&gt; &lt;value&gt;", or just the
        /// label on a sample receipt. A missing state, missing key or non-string value leaves value
        /// as the empty string, so the label still prints.
        /// </summary>
        private ArrayList CreateLineHandler(string LabelKey, string stateDataKey)
        {
            ArrayList lines = new ArrayList();
            string value = "";
            try
            {
                value = (string)_state[stateDataKey];
            }
            catch (Exception)
            { }
            string label = _mm.GetTextString(LabelKey, _languageInUse);
            TextLineNode[] textNodes = null;
            if (_isSample)
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label });
            }
            else
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label + " " + value });
            }
            lines.AddRange(textNodes);
            return lines;
        }

        /// <summary>
        /// Same output rules as CreateLineHandler, but the value is passed in directly rather than
        /// read from state.
        /// </summary>
        private ArrayList CreateLineHandlerWithData(string LabelKey, string data)
        {
            ArrayList lines = new ArrayList();
            string label = _mm.GetTextString(LabelKey, _languageInUse);
            TextLineNode[] textNodes = null;
            if (_isSample)
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label });
            }
            else
            {
                textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { label + " " + data });
            }
            lines.AddRange(textNodes);
            return lines;
        }

        /// <summary>
        /// Prints the localized disclaimer text on its own, with no value and no sample check, so
        /// it appears on sample receipts too.
        /// </summary>
        private ArrayList EstimateDisclaimerLineHandler(string lineName)
        {
            ArrayList lines = new ArrayList();

            string estimateKey = "YesVideo.EstimateDisclaimer";
            string estimateValue = _mm.GetTextString(estimateKey, _languageInUse);
            TextLineNode[] textNodes = null;

            textNodes = CreateTextNodes(_textLineAttributes._format, new object[] {estimateValue});
            
            lines.AddRange(textNodes);
            return lines;
        }

        /// <summary>
        /// Wraps the node from CreateSampleBarcode in a list, adding it only when it is not null.
        /// </summary>
        private ArrayList YesTrackingBarcodeLineHandler(string lineName)
        {
            ArrayList lines = new ArrayList();
            IReceiptLineNode barcodeNode = null;

            if (_isSample)
            {
                barcodeNode = CreateSampleBarcode();
            }
            else
            {
                barcodeNode = CreateSampleBarcode();
            }

            if (barcodeNode != null)
            {
                lines.Add(barcodeNode);
            }
            return lines;

        }

        /// <summary>
        /// Builds a one-unit product line item with a fixed sku of "12345678" and price 2.13 and
        /// renders its barcode, so the printed code does not depend on the cart.
        /// </summary>
        private IReceiptLineNode CreateSampleBarcode()
        {
            Velneto.PM.AppObjects.PricingLineItem pricingLineItem = new PricingLineItem();
            pricingLineItem.bandPrice = 2.13M;
            pricingLineItem.quantity = 1;
            pricingLineItem.type = PricingLineItem.LineType.Product;
            pricingLineItem.sku = "12345678";
            BarcodeNodeBase barcode = CreateLineItemBarcode(pricingLineItem);
            return barcode;
        }

        /// <summary>
        /// Returns null only for a sku of "0". If building the ITF node throws, the error is logged
        /// and the default BarcodeNodeBase created before the try is returned instead.
        /// </summary>
        protected BarcodeNodeBase CreateLineItemBarcode(Velneto.PM.AppObjects.PricingLineItem item)
        {
            string sku = item.sku;

            if (sku.Equals("0"))
            {
                return null;
            }

            BarcodeNodeBase barcodeNode = new BarcodeNodeBase();

            Ucc128BarcodeHelper barHelper = new Ucc128BarcodeHelper();

            try
            {
                string skuData = sku;

                BarcodeLineAttributes Attributes = GetAlternateBarcodeAttributes(ITEM_BARCODE);

                barcodeNode = new ITFLineNode(Attributes, skuData);
            }
            catch (Exception e)
            {
                m_EventLogger.LogErr(string.Format("Error creating code barcode: {0}", e.ToString()));
            }

            return barcodeNode;
        }

        private ArrayList TrackingBarcodeLineHandler(string lineName)
        {
            // Sample receipts and orders without a database id both return null rather than an
            // empty list.
            if (_isSample)
                return null;

            ArrayList lines = new ArrayList();

            int id = 0;

            try
            {
                // The order id must be stored as a boxed int; any other type or a missing entry
                // ends the handler with null.
                id = (int)_blockBuilderData[BlockBuilderHelper.DATABASE_ORDER_ID];
            }
            catch (Exception)
            {
                return null;
            }

            try
            {
                State FSMstate = (State)_blockBuilderData[BlockBuilderHelper.CONTROLLER_STATE_KEY];
                // The state is read again from _blockBuilderData rather than from _state, and the
                // barcode is built only when the helper identifies the state as the YesVideo
                // application.
                if (BlockBuilderHelper.isYesVideoApp(FSMstate))
                {
                    string yesServiceType = "EIA";
                    LabOrderIDFactory loidf = new LabOrderIDFactory();
                    ILabOrderIDGenerator ilogen = loidf.GetLabOrderIDGen(yesServiceType);
                    // The generator for the "EIA" service type turns the database id into the lab
                    // order id; the printed id is the stripped retailer number followed by that
                    // lab order id.
                    string logenId = ilogen.GetLabOrderID(id);
                    string origknumber = GetRetailerInfoValue(@"Knumber");
                    //strip the - sign and subsequent 4 characters if there is one
                    string knumber = GetStrippedKNumber(origknumber);
                    string idToPrint = knumber + logenId;
                    //create id that will be shown in both barcode and readable format
                    IReceiptLineNode code128 = new Code128LineNode(_barcodeAttributes, idToPrint);
                    if (code128 != null)
                    {
                        lines.Add(code128);

                        //also set the order tracking info in state for use in business logic and other receipt lines
                        FSMstate["YES_ExternalReferenceID"] = idToPrint;
                        // Saving the id on the order row has its own try, so a database failure is
                        // only logged and the barcode line is still returned.
                        try
                        {
                            IBOFactory iboFactory = new BOFactory();
                            IRowCollection orders = (IRowCollection)iboFactory.GetBO(@"OrderCollection", true);
                            // Filters the order collection to the row whose orderid equals the
                            // database id; if no row matches, nothing is updated.
                            string filter = "[Order].orderid" + @"=" + id;
                            IRow[] orderRows = orders.GetRows(true, filter);
                            if (orderRows.Length > 0)
                            {
                                orderRows[0]["ExternalReferenceID"] = idToPrint;
                                orderRows[0].Update();
                            }
                        }
                        catch (Exception exp)
                        {
                            Logger.LogErr("Exception setting ExternalReferenceId " + exp.ToString());
                        }
                    }
                }
            }
            catch (Exception)
            { }
            return lines;
        }

        /// <summary>
        /// Removes the hyphen and keeps the text before it plus the first four characters after it;
        /// for example "ABC-12345" becomes "ABC1234". Text without a hyphen is returned unchanged,
        /// and null returns the "00000000" default.
        /// </summary>
        private string GetStrippedKNumber(string origKNumber)
        {
            string knumber = "00000000";//default should never be returned in this state
            try
            {
                if (origKNumber != null)
                {
                    if (origKNumber.Contains("-") && origKNumber.Length > 0)
                    {
                        // The prefix is assigned before the suffix is read, so if fewer than four
                        // characters follow the hyphen the Substring call throws, the error is
                        // logged, and only the prefix is returned; "ABC-12" gives "ABC".
                        knumber = origKNumber.Substring(0, origKNumber.IndexOf('-'));
                        //now it might be 3 characters, so add a 4th
                        knumber += origKNumber.Substring(origKNumber.IndexOf('-') + 1, 4);
                    }
                    else
                    {
                        knumber = origKNumber;
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.LogErr("Exception getting stripped knumber for kiosk :" + exp.ToString());
            }
            return knumber;
        }

        /// <summary>
        /// Linear search over the available retailer settings; the first definition whose KeyName
        /// matches wins. No match, a null array or an exception all return the empty string.
        /// </summary>
        private string GetRetailerInfoValue(string keyName)
        {
            string retvalue = "";
            try
            {
                RetailerSettings.RetailerSettingsDefinition[] defs = RetailerSettings.Available;
                for (int settingsDefCount = 0; defs != null && settingsDefCount < defs.Length; ++settingsDefCount)
                {
                    RetailerSettings.RetailerSettingsDefinition def = defs[settingsDefCount];
                    {
                        if (def.KeyName == keyName)
                        {
                            retvalue = def.KeyValue;
                            break;
                        }
                    }
                }
            }
            catch (Exception exp)
            {
                Logger.LogErr("Exception getting retailer info for " + keyName + " " + exp.ToString());
            }
            return retvalue;
        }
        /// <summary>
        /// Add the receipt printing customer data values to the strings output.
        /// </summary>
        /// <param name="lineName">line key</param>
        /// <returns>the strings output</returns>
        private ArrayList YesCustomerFullNameLineHandler(string lineName)
        {
            // Builds "First Last" from the cart's customer attributes, treating null names as
            // empty. For example first "Ann" and last "Lee" give "Ann Lee", first "Ann" with no
            // last name gives "Ann" with no trailing space, and both empty print nothing.
            if (_isSample)
                return null;

            ArrayList ret = new ArrayList();

            string customerLastname;
            string customerFirstname;

            try
            {
                customerLastname = (string)_cart.GetCustomerAttribute("LastName");
                customerFirstname = (string)_cart.GetCustomerAttribute("FirstName");

                if (customerLastname == null)
                    customerLastname = string.Empty;

                if (customerFirstname == null)
                    customerFirstname = string.Empty;
                
                //only print if the lenght of either name is non zero
                if ((0 < customerLastname.Length || 0 < customerFirstname.Length))
                {
                    // Add the line(s) for the customer full name
                    StringBuilder fullname = new StringBuilder();
                    fullname.Append(customerFirstname);
                    //only insert a space if necessary
                    if (0 < customerFirstname.Length && 0 < customerLastname.Length)
                        fullname.Append(" ");
                    if (0 < customerLastname.Length)
                        fullname.Append(customerLastname);
                    TextLineNode[] textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { fullname.ToString() });
                    ret.AddRange(textNodes);
                }
            }
            catch (Exception)
            { }

            return ret;
        }

        /// <summary>
        /// Add the receipt printing customer data values to the strings output.
        /// </summary>
        /// <param name="lineName">line key</param>
        /// <returns>the strings output</returns>
        private ArrayList YesCustomerEmailLineHandler(string lineName)
        {
            if (_isSample)
                return null;

            // A null email prints nothing, but an empty string still produces a line; any lookup
            // failure returns the empty list.
            ArrayList ret = new ArrayList();

            string customerEmail;

            try
            {
                customerEmail = (string)_cart.GetCustomerAttribute("Email");

                if (customerEmail != null)
                {
                    // Add the line(s) for the customer email
                    TextLineNode[] textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { customerEmail });
                    ret.AddRange(textNodes);
                }
            }
            catch (Exception)
            { }

            return ret;
        }

        /// <summary>
        /// Same rules as the email line, reading the "Phone1" customer attribute; sample receipts
        /// return null.
        /// </summary>
        private ArrayList YesCustomerPhoneLineHandler(string lineName)
        {
            if (_isSample)
                return null;

            ArrayList ret = new ArrayList();

            string customerPhone;

            try
            {
                customerPhone = (string)_cart.GetCustomerAttribute("Phone1");

                if (customerPhone != null)
                {
                    // Add the line(s) for the customer phone
                    TextLineNode[] textNodes = CreateTextNodes(_textLineAttributes._format, new object[] { customerPhone });
                    ret.AddRange(textNodes);
                }
            }
            catch (Exception)
            { }

            return ret;
        }

    }
}
