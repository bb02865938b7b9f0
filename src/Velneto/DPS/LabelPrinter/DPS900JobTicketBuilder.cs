/*
 * Turns per-line ticket data into printable nodes: text lines and Code 3 of 9, Code 128, UPC-A or
 * EAN-13 barcodes. ProcessLine receives one line name, looks up its data in the inherited
 * _blockBuilderData and picks a handling by name. Plain values are run through FormatLineText with
 * the line's format and wrapped in a TextLineNode. List values go to the Process* helpers, which
 * append to the same nodes list. Exceptions from casts or helpers are caught and logged to the
 * Windows event log, and ProcessLine returns whatever nodes were collected before the failure.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;

using Velneto.RetailPlatform.ReceiptPrinting;
using Velneto.RetailPlatform.Logging;
using Velneto.RetailPlatform.Media;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.LabelPrinter
{
    /// <summary>
    /// Builds job ticket lines on top of ReceiptBlockBuilderBase, using its inherited data table,
    /// text and barcode attributes and FormatLineText.
    /// </summary>
    public class DPS900JobTicketBuilder: ReceiptBlockBuilderBase
    {
        /// <summary>
        /// Takes the MediaSupport singleton when the builder is constructed.
        /// </summary>
        IMediaSupport m_Ims = MediaSupport.Instance;

        public DPS900JobTicketBuilder() : base()
        {
        }

        /// <summary>
        /// Returns the nodes for one named line; a line name may yield zero, one or many nodes, and
        /// a Skip.token value suppresses the line entirely for the names that check it.
        /// </summary>
        protected override IReceiptLineNode[] ProcessLine(string lineName, int currentPage, int numberOfPages, int currentCopy)
        {
            TextLineNode node = null;
            ArrayList nodes = new ArrayList();
            // The stored value's type depends on the line name: a string, an ArrayList, a
            // List<string> or a boxed int. Each case casts it to its own type, and a mismatched
            // type throws into the outer catch.
            object objData = (object)_blockBuilderData[lineName];
            string format = _textLineAttributes._format;
            string[] s = null;
            try
            {
                switch (lineName)
                {
                    case "PageCount":
                        {
                            // FormatLineText returns an array, but only its first string becomes a
                            // node here and in every other case.
                            s = FormatLineText(format, (string)objData);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "SequenceNumber":
                        {
                            // currentPage and numberOfPages both get 1 added, so currentPage 0
                            // with numberOfPages 2 prints "1 of 3".
                            s = FormatLineText(format, (currentPage + 1) + " of " + (numberOfPages + 1));
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "GuestBlockHeader":
                        {
                            // Fixed header text; the stored value for this line is not read.
                            s = FormatLineText(format, "Guest Information");
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "GuestClaimHeader":
                        {
                            s = FormatLineText(format, "Guest Claim");
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "FinishingBlockHeader":
                        {
                            s = FormatLineText(format, (string)objData);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "OrderBlockHeader":
                        {
                            s = FormatLineText(format, (string)objData);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "OrderNumber":
                    case "GuestEmail":
                        {
                            s = FormatLineText(format, (string)objData);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            break;
                        }
                    case "SmallSpace":
                    case "SmallBar":
                    case "Space":
                        {
                            // SmallSpace, SmallBar and Space all give the same single-space text
                            // node unless the value equals Skip.token.
                            if ((string)objData != Skip.token)
                            {
                                node = new TextLineNode(_textLineAttributes, " ");
                                nodes.Add(node);
                            }
                            break;
                        }
                    case "OrderNumberBarcode":
                        {
                            // An empty order number gives no barcode node rather than an empty
                            // Code 3 of 9 symbol.
                            if ((string)objData != "")
                            {
                                Code3of9LineNode node3of9 = new Code3of9LineNode(_barcodeAttributes, ((string)objData));
                                nodes.Add(node3of9);
                            }
                            break;
                        }
                    case "OrderedItems":
                        {
                            ProcessOrderedItems((ArrayList)objData, ref nodes, format);
                            break;
                        }
                    case "BillableItems":
                        {
                            ProcessBillableItems((ArrayList)objData, ref nodes, format);
                            break;
                        }
                    case "BillableItemsN2R":
                        {
                            ProcessBillableItemsN2R((ArrayList)objData, ref nodes, format);
                            break;
                        }
                    case "BillableItemsOne":
                        {
                            ProcessBillableItemsOne((ArrayList)objData, ref nodes, format);
                            break;
                        }
                    case "Instructions":
                        {
                            ProcessInstructions((ArrayList)objData, ref nodes, format);
                            break;
                        }
                    case "LineFeedsBottom":
                    case "LineFeeds":
                        {
                            // Checked because unboxing a null object to int would throw; an absent
                            // value simply adds no feeds.
                            if (objData != null)
                            {
                                ProcessLineFeeds((int)objData, ref nodes, format);
                            }
                            break;
                        }
                    case "MailingName":
                    case "Company":
                    case "Address1":
                    case "Address2":
                    case "Address3":
                    case "CityStateZip":
                    case "Country":
                        {
                            // Each address-style field may span several lines, so it is stored as
                            // a list and every entry becomes its own text node.
                            if ((List<string>)objData != null)
                            {
                                // Only the first entry is compared with Skip.token, and a match
                                // suppresses the whole list. An empty list throws here, and the
                                // outer catch logs it with no nodes added.
                                if (((List<string>)objData)[0] != Skip.token)
                                {
                                    foreach (string mailingname in (List<string>)objData)
                                    {
                                        s = FormatLineText(format, mailingname);
                                        node = new TextLineNode(_textLineAttributes, s[0]);
                                        nodes.Add(node);
                                    }
                                }
                            }
                            break;
                        }
                    case "TotalAmountDue":
                    case "AllFulfilled":
                    case "Reprint":
                    case "PaymentMethod":
                    case "NetBrand":
                    case "ExternalOrderNumber":
                    case "FinishingProduct":
                    case "ProcessPackage":
                    case "ServiceLevel":
                    case "InputSource":
                    case "OrderTag":
                    case "OrderDate":
                    case "CurrentDate":
                    case "GuestName":
                    case "GuestPhone":
                    case "OrderId":
                    case "SortName":
                    case "ServiceType":
                    case "FilmType":
                    case "TimeAndType":
                    case "OrderReceiptNumber":
                    case "NetPartnerParentOrderID":
                    case "PriceNotIncluded":
                    case "CashierNotice":
                    case "ScanAll":
                        {
                            // Single-string fields print one line unless their value is
                            // Skip.token.
                            if ((string)objData != Skip.token)
                            {
                                s = FormatLineText(format, (string)objData);
                                node = new TextLineNode(_textLineAttributes, s[0]);
                                nodes.Add(node);
                            }
                            break;
                        }
                    default:
                        {
                            // Names not listed above are printed as strings if possible. This
                            // inner catch drops any failure silently, so unlisted lines never
                            // reach the event log.
                            try
                            {
                                s = FormatLineText(format, (string)objData);
                                node = new TextLineNode(_textLineAttributes, s[0]);
                                nodes.Add(node);
                            }
                            catch
                            {
                            }
                            break;
                        }
                }
            }
            catch (Exception ex)
            {
                // Logs under the "DPS900 TicketBlockBuilder" source with the line name, so a
                // failing line can be traced; nodes added before the throw are still returned.
                System.Diagnostics.EventLog.WriteEntry("DPS900 TicketBlockBuilder", "Exception on entry for Line name [" + lineName + "] is :" + ex.ToString(), EventLogEntryType.Error);
            }
            // ToArray with a Type builds an IReceiptLineNode[] directly, so the result can be cast
            // without copying element by element.
            return (IReceiptLineNode[])nodes.ToArray(typeof(IReceiptLineNode));
        }

        /// <summary>
        /// Get a blocks custom attributes 
        /// </summary>
        protected override void GetCustomLineAttributes(string lineConfigLocation)
        {
        }

        /// <summary>
        /// Prints each ordered item string as one formatted line. Each element is cast to string by
        /// the foreach, so a non-string element throws into ProcessLine's catch.
        /// </summary>
        protected void ProcessOrderedItems(ArrayList items, ref ArrayList nodes, string format)
        {
            string[] s = null;
            TextLineNode node = null;
            int count = items.Count;
            foreach (string str in items)
            {
                s = FormatLineText(format, str);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);
            }
        }

        //pos print
        protected void ProcessBillableItems(ArrayList items, ref ArrayList nodes, string format)
        {
            string[] s = null;
            TextLineNode node = null;
            string currline = "";

            // Each item needs at least one entry in itemNameList, since index 0 is read
            // unconditionally.
            foreach (BillableItem item in items)
            {
                currline = "";
                if (item.printPrice)
                {
                    // With printPrice, the first line is FormatPriceItem's optional quantity plus
                    // formatted cost, followed by a space and the first name.
                    currline = FormatPriceItem(item);
                    currline += string.Format(" {0}", item.itemNameList[0]);
                }
                else
                {
                    if (item.printQty)
                    {
                        // D2 pads to two digits: quantity 3 gives "03" and 123 stays "123". With
                        // printQty false the line starts with a space before the name, e.g. "
                        // Prints".
                        currline = String.Format("{0:D2}", item.quantity);
                    }
	                currline += string.Format(" {0}", item.itemNameList[0]);
                }
                s = FormatLineText(format, currline);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);
                if (item.itemNameList.Count > 1)
                {
                    // Any further names each print on their own line below the first.
                    for (int x = 1; x < item.itemNameList.Count; x++)
                    {
                        s = FormatLineText(format, item.itemNameList[x]);
                        node = new TextLineNode(_textLineAttributes, s[0]);
                        nodes.Add(node);
                    }
                }

                // The barcode type string picks the symbology; an unrecognised type prints no
                // barcode even when a value is present.
                if (item.barcode != "")
                {
                    switch(item.barcodeType) {
                        case "Code_128":
                            nodes.Add(new Code128LineNode(_barcodeAttributes, item.barcode));
                            break;
                        case "UPC_A":
                            nodes.Add(new UpcALineNode(_barcodeAttributes, item.barcode));
                            break;
                        case "EAN_13":
                            nodes.Add(new Ean13LineNode(_barcodeAttributes, item.barcode));
                            break;
                        default: 
                            break;
                    }
                }
            }
        }
 

        //prints each billable item with a barcode also
        protected void ProcessBillableItemsOne(ArrayList items, ref ArrayList nodes, string format)
        {
            string[] s = null;
            TextLineNode node = null;
            string currline = "";

            // Unlike ProcessBillableItems, every item here prints its quantity, cost and service
            // level regardless of the printPrice and printQty flags.
            foreach (BillableItem item in items)
            {
                currline = "";
                // Quantity 2 with name "Prints" gives "02 - Prints".
                currline = string.Format("{0:D2}", item.quantity);
                currline = currline + " - " + item.itemNameList[0];
                s = FormatLineText(format, currline);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);
                if (item.itemNameList.Count > 1)
                {
                    for (int x = 1; x < item.itemNameList.Count; x++)
                    {
                        s = FormatLineText(format, item.itemNameList[x]);
                        node = new TextLineNode(_textLineAttributes, s[0]);
                        nodes.Add(node);
                    }
                }
                // The cost goes on its own line, formatted by PricingHelper from the item's
                // currency name and the "FormatString" key.
                string tmpCost = PricingHelper.FormatAmount(item.cost, item.currencyName, "FormatString");
                currline = String.Format("{0}", tmpCost);
                s = FormatLineText(format, currline);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);

                // The service level text follows the cost as a separate line.
                currline = item.serviceLevelText;
                s = FormatLineText(format, currline);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);

                if (item.barcode != "")
                {
                    switch (item.barcodeType)
                    {
                        case "Code_128":
                            nodes.Add(new Code128LineNode(_barcodeAttributes, item.barcode));
                            break;
                        case "UPC_A":
                            nodes.Add(new UpcALineNode(_barcodeAttributes, item.barcode));
                            break;
                        case "EAN_13":
                            nodes.Add(new Ean13LineNode(_barcodeAttributes, item.barcode));
                            break;
                        default:
                            break;
                    }
                }
            }
        }
        //pos print
        protected void ProcessBillableItemsN2R(ArrayList items, ref ArrayList nodes, string format)
        {
            string[] s = null;
            TextLineNode node = null;
            string currline = "";
            string pricestr = "";

            // The flags are checked in a fixed order: justSku wins over isTotalLine, which wins
            // over isTaxItem, then N2RBillablesNoPrice picks between the priced and unpriced
            // layouts. Blank lines from bumpLineFore and bumpLineAft wrap whichever layout is
            // chosen.
            foreach (BillableItem item in items)
            {

                // Computed for every item, even for layouts that do not print it, so every item
                // writes FormatPriceItem's two event log entries.
                pricestr = FormatPriceItem(item);

                if (item.bumpLineFore)
                {
                    node = new TextLineNode(_textLineAttributes, " ");
                    nodes.Add(node);
                }

                // A justSku item prints only its first name, with no price or barcode.
                if (item.justSku)
                {
                    s = FormatLineText(format, item.itemNameList[0]);
                    node = new TextLineNode(_textLineAttributes, s[0]);
                    nodes.Add(node);
                }
                else
                {
                    if (item.isTotalLine)
                    {
                        // A total line joins the first name and the price text, e.g. "Total: "
                        // followed by pricestr, which carries a two-digit quantity prefix when
                        // printQty is set.
                        s = FormatLineText(format, item.itemNameList[0] + ": " + pricestr);
                        node = new TextLineNode(_textLineAttributes, s[0]);
                        nodes.Add(node);
                        if (item.barcode != "")
                        {
                            switch (item.barcodeType)
                            {
                                case "Code_128":
                                    nodes.Add(new Code128LineNode(_barcodeAttributes, item.barcode));
                                    break;
                                case "UPC_A":
                                    nodes.Add(new UpcALineNode(_barcodeAttributes, item.barcode));
                                    break;
                                case "EAN_13":
                                    nodes.Add(new Ean13LineNode(_barcodeAttributes, item.barcode));
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                    else
                    {
                        if (item.isTaxItem)
                        {
                            // A tax item takes two lines: the first name, then itemName2 followed
                            // by the price text.
                            s = FormatLineText(format, item.itemNameList[0]);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                            s = FormatLineText(format, item.itemName2 + " " + pricestr);
                            node = new TextLineNode(_textLineAttributes, s[0]);
                            nodes.Add(node);
                        }
                        else
                        {
                            if (!item.N2RBillablesNoPrice)
                            {
                                // The priced layout prints all names first, then a quantity line
                                // beneath them.
                                for (int x = 0; x < item.itemNameList.Count; x++)
                                {
                                    s = FormatLineText(format, item.itemNameList[x]);
                                    node = new TextLineNode(_textLineAttributes, s[0]);
                                    nodes.Add(node);
                                }
                                // Quantity 2 gives "(2)". With printPrice, the unit cost and then
                                // the total cost are appended, each formatted with the item's
                                // currency.
                                currline = "(" + item.quantity.ToString() + ")";
                                if (item.printPrice)
                                {
                                    currline = currline + " " + PricingHelper.FormatAmount(item.cost, item.currencyName, "FormatString");
                                    currline = currline + " " + PricingHelper.FormatAmount(item.totalCost, item.currencyName, "FormatString");
                                }
                                s = FormatLineText(format, currline);
                                node = new TextLineNode(_textLineAttributes, s[0]);
                                nodes.Add(node);
                                if (item.barcode != "")
                                {
                                    switch (item.barcodeType)
                                    {
                                        case "Code_128":
                                            nodes.Add(new Code128LineNode(_barcodeAttributes, item.barcode));
                                            break;
                                        case "UPC_A":
                                            nodes.Add(new UpcALineNode(_barcodeAttributes, item.barcode));
                                            break;
                                        case "EAN_13":
                                            nodes.Add(new Ean13LineNode(_barcodeAttributes, item.barcode));
                                            break;
                                        default:
                                            break;
                                    }
                                }
                            }
                            else
                            {
                                // The no-price layout puts the quantity and first name on one
                                // line, separated by two spaces, e.g. "(2)  Prints", and prints no
                                // barcode.
                                s = FormatLineText(format, "(" + item.quantity.ToString() + ")  " + item.itemNameList[0]);
                                node = new TextLineNode(_textLineAttributes, s[0]);
                                nodes.Add(node);
                                if (item.itemNameList.Count > 1)
                                {
                                    for (int y = 1; y < item.itemNameList.Count; y++)
                                    {
                                        s = FormatLineText(format, item.itemNameList[y]);
                                        node = new TextLineNode(_textLineAttributes, s[0]);
                                        nodes.Add(node);
                                    }
                                }
                            }
                        }
                    }
                }

                if (item.bumpLineAft)
                {
                    node = new TextLineNode(_textLineAttributes, " ");
                    nodes.Add(node);
                }

            }
        }

        protected void ProcessInstructions(ArrayList items, ref ArrayList nodes, string format)
        {
            string[] s = null;
            TextLineNode node = null;

            // Records the instruction count as an Information entry before printing; a null list
            // throws here into ProcessLine's catch.
            EventLog.WriteEntry("DPS900JobTicketBlockBuilder", "ProcessInstructions has ["+items.Count+"] instructions.", EventLogEntryType.Information);

            foreach (string str in items)
            {
                s = FormatLineText(format, str);
                node = new TextLineNode(_textLineAttributes, s[0]);
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Adds one single-space text node per feed; zero or a negative count adds none.
        /// </summary>
        protected void ProcessLineFeeds(int feeds, ref ArrayList nodes, string format)
        {
            TextLineNode node = null;
            for (int x = 0; x < feeds; x++)
            {
                node = new TextLineNode(_textLineAttributes, " ");
                nodes.Add(node);
            }
        }

        /// <summary>
        /// Builds the price prefix shared by the billable layouts: quantity 3 with printQty gives
        /// "03 " followed by the formatted cost, while without printQty only the cost remains. The
        /// currency, cost and result are logged as Information entries.
        /// </summary>
        private string FormatPriceItem(BillableItem item)
        {
            string currline = "";

            System.Diagnostics.EventLog.WriteEntry("DPS900 JobTicketBlockBuilder", "Using format[" + item.currencyName + "] on item price [" + item.cost + "]", EventLogEntryType.Information);
            if (item.printQty)
            {
                currline = String.Format("{0:D2} ", item.quantity);
            }
            currline = currline + PricingHelper.FormatAmount(item.cost, item.currencyName, "FormatString");

            System.Diagnostics.EventLog.WriteEntry("DPS900TicketBlockBuilder", "working[" + currline + "]", EventLogEntryType.Information);

            return currline;
        }

        /// <summary>
        /// Makes a Code 128 barcode node from each string, with no filtering of empty values.
        /// </summary>
        protected void ProcessBillableBarCodes(ArrayList items, ref ArrayList nodes, string format)
        {
            Code128LineNode node = null;
            
            foreach (string str in items)
            {
                node = new Code128LineNode(_barcodeAttributes, str);
                nodes.Add(node);
            }
        }
    }
}
