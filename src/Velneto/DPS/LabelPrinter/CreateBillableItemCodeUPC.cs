/*
 * Handles UPC_A and EAN_13 codes as one link in a chain of billable-item builders, and passes any
 * other barcode type to the next link. For a matching type it builds at most one BillableItem from
 * the bundle and appends it to the caller's list. It picks one of three shapes by service level,
 * the kiosk-only service flag and the receipt-barcode settings. All three copy the same display
 * and pricing fields from the bundle and differ only in the barcode text, isValidBarcode and how
 * totalLines is counted.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.DPS.LabelPrinter
{
    public class CreateBillableItemCodeUPC : CreateBillableItemBase
    {
        public override bool CreateBillableItem(string barcodeType, BillableDataBundle upcb, ref ArrayList billables)
        {
            if ((barcodeType == "UPC_A") || (barcodeType == "EAN_13"))
            {

                var item = new List<string>();
                item.Add(upcb.labelName);
                CreateBillableItemBase.WriteTrace("UPC barcode = " + upcb.barcode + " is type " + barcodeType, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug2);
                string finalBarcode = "";
                BillableItem printObject = null;
                long result = 0;
                // A non-numeric code is traced and blanked on the bundle itself, so the caller's
                // bundle no longer holds the code after this call.
                if (!long.TryParse(upcb.barcode, out result))
                {
                    CreateBillableItemBase.WriteTrace("UPC Product Code is NOT a number. [" + upcb.barcode + "], skip it.", Velneto.RetailPlatform.Instrumentation.MsgPrio.Warning);
                    upcb.barcode = "";
                }
                // Service level 1 with kiosk-only service gets a line with no barcode text, and
                // totalLines counts only the text lines, using the N2R count when isN2R is set.
                if ((upcb.serviceLevel == 1) && (upcb.service == FulfilledOn.KIOSK_ONLY))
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
                    CreateBillableItemBase.WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + printObject.isValidBarcode, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                }
                else if ((upcb.serviceLevel != 1) && (upcb.service == FulfilledOn.KIOSK_ONLY))
                {
                    // A barcode is printed only when receipt barcodes are enabled and the item is
                    // not an N2R billable without price. Otherwise the else branch builds the same
                    // barcode-less line as the level-1 case, with the fields set in a different
                    // order.
                    if (upcb.isReceiptBarcodeEnabled && !upcb.N2RBillablesNoPrice)
                    {
                        bool countBarcode = true;
                        // Passes 11 for UPC_A and 12 for EAN_13, which is each standard's count of
                        // digits before its check digit.
                        if (barcodeType == "UPC_A")
                        {
                            finalBarcode = DPS900LabelMakerHelper.FixBarcode(upcb.barcode, 11);
                        }
                        else
                        {
                            finalBarcode = DPS900LabelMakerHelper.FixBarcode(upcb.barcode, 12);
                        }
                        // An empty result from FixBarcode marks the barcode as not counted, so it
                        // adds no barcode lines and isValidBarcode is false.
                        if (finalBarcode.Equals(""))
                        {
                            countBarcode = false;
                        }
                        CreateBillableItemBase.WriteTrace("UPC barcode: " + finalBarcode, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug2);
                        printObject = new BillableItem(item, upcb.nQty, upcb.priceToUse, finalBarcode, upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                        // Example: barcodeLines 2 and stdTextLines 3 give a totalLines of 5 with a
                        // valid barcode, or 3 when finalBarcode came back empty.
                        printObject.totalLines = countBarcode ? upcb.barcodeLines : 0;
                        printObject.totalLines += upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                        printObject.totalCost = upcb.totalPrice;
                        printObject.isValidBarcode = countBarcode;
                        printObject.refName = upcb.refName;
                        printObject.serviceLevelText = upcb.serviceLevelText;
                        printObject.fullPrintName = upcb.fullPrintName;
                        printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                        printObject.isCharge = upcb.isCharge;
                        printObject.onFirstReceipt = upcb.onFirstReceipt;
                        billables.Add(printObject);
                        CreateBillableItemBase.WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + printObject.isValidBarcode, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                    }
                    else
                    {
                        printObject = new BillableItem(item, upcb.nQty, upcb.priceToUse, "", upcb.isUnitPriceEnabled, barcodeType, upcb.currencyName);
                        printObject.totalLines = upcb.isN2R ? upcb.n2RTextLines : upcb.stdTextLines;
                        printObject.totalCost = upcb.totalPrice;
                        printObject.isValidBarcode = false;
                        printObject.refName = upcb.refName;
                        printObject.fullPrintName = upcb.fullPrintName;
                        printObject.serviceLevelText = upcb.serviceLevelText;
                        printObject.N2RBillablesNoPrice = upcb.N2RBillablesNoPrice;
                        printObject.isCharge = upcb.isCharge;
                        printObject.onFirstReceipt = upcb.onFirstReceipt;
                        billables.Add(printObject);
                        CreateBillableItemBase.WriteTrace("Billable line size = " + printObject.totalLines + " and countBarcode is " + printObject.isValidBarcode, Velneto.RetailPlatform.Instrumentation.MsgPrio.Debug3);
                    }
                }
                // Returns true for either type even when the service is not KIOSK_ONLY and nothing
                // was added, so the chain stops here for UPC and EAN codes.
                return (true);
            }
            else
            {
                // Delegates to the next link; with no next link the result is false and billables
                // is left unchanged.
                return (((this.next != null) && this.next.CreateBillableItem(barcodeType, upcb, ref billables)));
            }

        }
    }
}
