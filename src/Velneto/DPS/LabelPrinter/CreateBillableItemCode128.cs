/*
 * Turns one product's billing data into receipt entries for the Code_128 barcode type, and passes
 * any other barcode type down a chain of handlers. The product code is cut or zero-padded to 5
 * digits and the absolute price becomes 4 digits of cents. These parts and a 2-digit quantity form
 * the barcode text. Quantities above 99 are split into several entries of at most 99 each. Each
 * entry is a BillableItem appended to the caller's list, and the bundle's barcode and nQty fields
 * are changed in place.
 */
namespace Velneto.DPS.LabelPrinter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;

    /// <summary>
    /// One handler in the CreateBillableItemBase chain; it handles only the "Code_128" type and
    /// forwards other types through the base class's next link.
    /// </summary>
    public class CreateBillableItemCode128 : CreateBillableItemBase
    {
        /// <summary>
        /// Returns true whenever barcodeType is "Code_128", even if no entry was added; otherwise
        /// it returns the next handler's result, or false when there is no next handler.
        /// </summary>
        public override bool CreateBillableItem(string barcodeType, BillableDataBundle upcb, ref ArrayList billables)
        {
            if (barcodeType == "Code_128")
            {
                var item = new List<string>();
                item.Add(upcb.labelName);
                BillableItem printObject = null;
                bool flag = true;
                // flag marks the resulting entries as having a valid barcode; it is cleared when
                // receipt barcodes are off, when N2R billables carry no price, or when the product
                // code turns out blank.
                if (!upcb.isReceiptBarcodeEnabled || upcb.N2RBillablesNoPrice)
                {
                    flag = false;
                }
                long result = 0;
                // A product code that is not a valid Int64 is blanked, which later sends the item
                // down the no-barcode branch.
                if (!Int64.TryParse(upcb.barcode, out result))
                {
                    WriteTrace("UPC 128 Product Code is NOT a number. [" + upcb.barcode + "], skip it.", Velneto.RetailPlatform.Instrumentation.MsgPrio.Warning);
                    upcb.barcode = "";
                }
                if (upcb.barcode != "")
                {
                    // Normalizes the code to exactly 5 characters: "123456" keeps its first five
                    // as "12345", and "42" is padded to "00042".
                    if (upcb.barcode.Length > 5)
                    {
                        upcb.barcode = upcb.barcode.Substring(0, 5);
                        WriteTrace("UPC code too big !!! chopping it.", Velneto.RetailPlatform.Instrumentation.MsgPrio.Warning);
                    }
                    else if (upcb.barcode.Length < 5)
                    {
                        upcb.barcode = upcb.barcode.PadLeft(5, '0');
                        WriteTrace("UPC code too short !!! padding it.", Velneto.RetailPlatform.Instrumentation.MsgPrio.Warning);
                    }
                }
                else
                {
                    flag = false;
                    WriteTrace("Price Code 128 is blank.", Velneto.RetailPlatform.Instrumentation.MsgPrio.Message);
                }
                // The cost part of the barcode is 4 digits of whole cents; it starts as "0000" and
                // is always overwritten below.
                string costBarcode = "0000";
                WriteTrace("priceToUse " + upcb.priceToUse, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                decimal priceToUse = new decimal(0);
                // Only the barcode digits use the absolute value; the entries themselves still
                // receive the original, possibly negative, upcb.priceToUse.
                if (upcb.priceToUse < 0)
                {
                    WriteTrace("WARNING - price is a negative number for 128 code! " + upcb.priceToUse, Velneto.RetailPlatform.Instrumentation.MsgPrio.Warning);
                    priceToUse = upcb.priceToUse * -1;
                }
                else
                {
                    priceToUse = upcb.priceToUse;
                }
                // Fractional cents are cut off, not rounded: 12.5 becomes "1250.0", keeping
                // "1250"; 1.234 becomes "123.400", keeping "0123"; a whole 3 becomes "300", padded
                // to "0300".
                if (priceToUse.ToString(CultureInfo.InvariantCulture).Split('.').Length == 2)
                {
                    string[] costArray = (priceToUse * 100).ToString(CultureInfo.InvariantCulture).Split('.');
                    costBarcode = costArray[0].PadLeft(4, '0');
                }
                else
                {
                    costBarcode = (priceToUse * 100).ToString(CultureInfo.InvariantCulture).PadLeft(4, '0');
                }
                // Prices of 100.00 or more produce 5 or more cost digits, which don't fit, so the
                // barcode is blanked and the item prints without one.
                if (costBarcode.Length > 4)
                {
                    upcb.barcode = "";
                }
                WriteTrace("barcodePrice " + costBarcode, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                // Service level 1 on KIOSK_ONLY, or a blank code, gives one entry with no barcode
                // text and no barcode lines, whatever the quantity. A non-KIOSK_ONLY service with
                // a usable code matches neither branch, so nothing is added.
                if ((upcb.serviceLevel == 1 && upcb.service == FulfilledOn.KIOSK_ONLY) || upcb.barcode == "")
                {
                    printObject = new BillableItem(item, upcb.nQty, upcb.priceToUse, "", upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                    printObject.isValidBarcode = false;
                    printObject.totalCost = upcb.totalPrice;
                    printObject.totalLines = upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                    printObject.refName = upcb.refName;
                    printObject.serviceLevelText = upcb.serviceLevelText;
                    printObject.fullPrintName = upcb.fullPrintName;
                    printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                    printObject.isCharge = upcb.isCharge;
                    printObject.onFirstReceipt = upcb.onFirstReceipt;
                    billables.Add(printObject);
                    WriteTrace("Billable line size = " + printObject.totalLines + " and barcode valid is " + false, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                }
                else if (upcb.serviceLevel != 1 && upcb.service == FulfilledOn.KIOSK_ONLY)
                {
                    // The quantity field of the barcode holds 2 digits, so each full block of 99
                    // becomes its own entry; a quantity of 250 yields entries of 99, 99 and then
                    // 52.
                    while (upcb.nQty > 0x63)
                    {
                        if (upcb.isReceiptBarcodeEnabled)
                        {
                            // Barcode text is retailerCode, then the 5-digit code, then "99", then
                            // the 4 cost digits, for example retailerCode + "00042" + "99" +
                            // "1250".
                            string name = upcb.retailerCode + upcb.barcode + 0x63.ToString("D2") + costBarcode;
                            printObject = new BillableItem(item, 0x63, upcb.priceToUse, name, upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                            printObject.totalCost = upcb.totalPrice;
                            printObject.isValidBarcode = flag;
                            // Full 99-unit entries always count the barcode lines on top of the
                            // text lines, even when flag is false.
                            printObject.totalLines = upcb.barcodeLines + (upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines);
                            printObject.refName = upcb.refName;
                            printObject.serviceLevelText = upcb.serviceLevelText;
                            printObject.fullPrintName = upcb.fullPrintName;
                            printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                            printObject.isCharge = upcb.isCharge;
                            printObject.onFirstReceipt = upcb.onFirstReceipt;
                            billables.Add(printObject);
                            WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + flag, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                        }
                        else
                        {
                            WriteTrace("Warning, barcode off but using code 128 ???", Velneto.RetailPlatform.Instrumentation.MsgPrio.Message);
                            printObject = new BillableItem(item, 0x63, upcb.priceToUse, "", upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                            printObject.isValidBarcode = false;
                            printObject.totalCost = upcb.totalPrice;
                            printObject.totalLines = upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                            printObject.refName = upcb.refName;
                            printObject.serviceLevelText = upcb.serviceLevelText;
                            printObject.fullPrintName = upcb.fullPrintName;
                            printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                            printObject.isCharge = upcb.isCharge;
                            printObject.onFirstReceipt = upcb.onFirstReceipt;
                            billables.Add(printObject);
                            WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + flag, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                        }
                        // Changes the caller's bundle, so after the loop nQty holds only the
                        // remainder, from 1 to 99, or 0 when the quantity was an exact multiple of
                        // 99.
                        upcb.nQty -= 0x63;
                    }
                    // The remainder entry uses the leftover count both as its quantity and, in D2
                    // form, inside the barcode; a remainder of 7 is written as "07".
                    if (upcb.nQty > 0)
                    {
                        if (upcb.isReceiptBarcodeEnabled)
                        {
                            string name = upcb.retailerCode + upcb.barcode + upcb.nQty.ToString("D2") + costBarcode;
                            WriteTrace("Built 128 code [" + upcb.retailerCode + "][" + upcb.barcode + "][" + upcb.nQty.ToString("D2") + "][" + costBarcode + "]", Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug2);
                            printObject = new BillableItem(item, upcb.nQty, upcb.priceToUse, name, upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                            printObject.totalCost = upcb.totalPrice;
                            printObject.isValidBarcode = flag;
                            // Unlike the full blocks, the remainder counts barcode lines only when
                            // flag is set, then adds the N2R or standard text lines.
                            printObject.totalLines = flag ? upcb.barcodeLines : 0;
                            printObject.totalLines += upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                            printObject.refName = upcb.refName;
                            printObject.serviceLevelText = upcb.serviceLevelText;
                            printObject.fullPrintName = upcb.fullPrintName;
                            printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                            printObject.isCharge = upcb.isCharge;
                            printObject.onFirstReceipt = upcb.onFirstReceipt;
                            billables.Add(printObject);
                            WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + flag, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                        }
                        else
                        {
                            WriteTrace("Warning, barcode off but using code 128 ???", Velneto.RetailPlatform.Instrumentation.MsgPrio.Message);
                            printObject = new BillableItem(item, upcb.nQty, upcb.priceToUse, "", upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                            printObject.isValidBarcode = false;
                            printObject.totalCost = upcb.totalPrice;
                            printObject.totalLines = upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                            printObject.refName = upcb.refName;
                            printObject.serviceLevelText = upcb.serviceLevelText;
                            printObject.fullPrintName = upcb.fullPrintName;
                            printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                            printObject.isCharge = upcb.isCharge;
                            printObject.onFirstReceipt = upcb.onFirstReceipt;
                            billables.Add(printObject);
                            WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + false, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                        }
                    }
                }
                // Code_128 counts as handled here, so the chain stops even when neither branch
                // produced an entry.
                return true;
            }
            // Chain of responsibility: a type this class does not handle goes to the next handler
            // unchanged.
            return ((this.next != null) && this.next.CreateBillableItem(barcodeType, upcb, ref billables));
        }
    }
}
