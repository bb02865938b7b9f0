/*
 * Holds one billable line for label and receipt printing: names, quantity, prices, barcode data
 * and layout flags, plus optional linked items nested beneath it. The copy constructor and Clone
 * produce an independent copy of the item and its linked items for callers that need to change one
 * without touching the other, though the list of names stays shared.
 */
using System;
using System.Collections.Generic;

namespace Velneto.DPS.LabelPrinter
{
    public class BillableItem: ICloneable
    {
        public List<string> itemNameList;
        public string refName = "";
        public string fullPrintName = "";
        public string itemName2;
        public int quantity;
        public decimal cost;
        public decimal totalCost;
        public string barcode;
        public bool printPrice;
        public bool printQty = true;
        public string barcodeType;
        public string currencyName;
        public bool isValidBarcode = true;
        public string serviceLevelText = "";
        public int totalLines;

        ///////n2r label listing//////// 
        public bool isTaxItem;
        public bool justSku;
        public bool bumpLineFore;
        public bool bumpLineAft;
        public bool isTotalLine;
        public bool isCharge;
        public bool N2RBillablesNoPrice;
        public bool onFirstReceipt;         //for heading to add to first receipt instead of every receipt
        /// <summary>
        /// Null unless set by a caller; copying keeps null as null and never turns it into an empty
        /// list.
        /// </summary>
        public List<BillableItem> linkedItems;

        /// <summary>
        /// Only sets the passed values; totalCost stays 0, linkedItems stays null, and refName,
        /// printQty and isValidBarcode keep their field initial values.
        /// </summary>
        public BillableItem(List<string> in_itemNameList, int in_qty, decimal in_cost, string in_bc, bool in_printPrice, string in_barcodeType, string in_currencyName)
        {
            itemNameList = in_itemNameList;
            quantity = in_qty;
            cost = in_cost;
            barcode = in_bc;
            printPrice = in_printPrice;
            barcodeType = in_barcodeType;
            currencyName = in_currencyName;
        }

        public BillableItem(BillableItem itemToCopy)
        {
            // Only the reference is copied, so both items hold the same name list and a change
            // through one shows in the other.
            this.itemNameList = itemToCopy.itemNameList;
            this.refName = itemToCopy.refName;
            this.itemName2 = itemToCopy.itemName2;
            this.quantity = itemToCopy.quantity;
            this.cost = itemToCopy.cost;
            this.totalCost = itemToCopy.totalCost;
            this.barcode = itemToCopy.barcode;
            this.printPrice = itemToCopy.printPrice;
            this.barcodeType = itemToCopy.barcodeType;
            this.currencyName = itemToCopy.currencyName;
            this.totalLines = itemToCopy.totalLines;
            this.isTaxItem = itemToCopy.isTaxItem;
            this.printQty = itemToCopy.printQty;
            this.isValidBarcode = itemToCopy.isValidBarcode;
            this.justSku = itemToCopy.justSku;
            this.bumpLineFore = itemToCopy.bumpLineFore;
            this.bumpLineAft = itemToCopy.bumpLineAft;
            this.isTotalLine = itemToCopy.isTotalLine;
            this.serviceLevelText = itemToCopy.serviceLevelText;
            this.fullPrintName = itemToCopy.fullPrintName;
            this.N2RBillablesNoPrice = itemToCopy.N2RBillablesNoPrice;
            this.isCharge = itemToCopy.isCharge;
            this.onFirstReceipt = itemToCopy.onFirstReceipt;

            // Copies each linked item through this same constructor, so their own linked items are
            // copied too, at any depth, and the copy never shares BillableItem objects with the
            // source.
            if (itemToCopy.linkedItems != null)
            {
                this.linkedItems = new List<BillableItem>();
                for (int x = 0; x < itemToCopy.linkedItems.Count; x++)
                {
                    this.linkedItems.Add(new BillableItem(itemToCopy.linkedItems[x]));
                }
            }
        }

        #region ICloneable Members
        /// <summary>
        /// Makes a deep copy of the BillableItem
        /// </summary>
        /// <returns>The clone</returns>
        public object Clone()
        {
            // Returns object as ICloneable requires, so callers cast the result back to
            // BillableItem.
            return new BillableItem(this);
        }

        #endregion
    }
}
