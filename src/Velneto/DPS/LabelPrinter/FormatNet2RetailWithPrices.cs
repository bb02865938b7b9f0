/*
 * Lays out a Net2RetailWithPrices receipt as one or more label hashtables, each holding as many
 * billable items as fit its line budget. The first label of each receipt allows headerCapital +
 * maxLabel1 lines and every later label allows maxLabelN. When split receipts are on, the items
 * are divided into two receipts by onFirstReceipt and laid out one after the other. Each label
 * copies the order's other keys and adds its item list, the unused line count and a page number.
 * Other layouts are passed along the FormatInvoiceLabelsBase chain.
 */
namespace Velneto.DPS.LabelPrinter
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using Velneto.PM.AppObjects;
    using Velneto.RetailPlatform.Instrumentation;

    /// <summary>
    /// Implements the abstract class FormatInvoiceLabelsBase and uses the mediatorHelper
    /// to truncate labels to fit the 1.5 inch tape.
    /// </summary>
    /// <example>
    ///  FormatInvoiceLabelsBase fTL = FormatInvoiceLabelsBase.Chain();
    ///
    ///  // See some of the derrived classes of this base class.
    ///
    /// </example>
    public class FormatNet2RetailWithPrices : FormatInvoiceLabelsBase
    {
        /// <summary>
        /// Returns null when ht has no "BillableItems", when nothing remains to print, or when any
        /// exception is raised; otherwise it returns the labels of every receipt in order.
        /// </summary>
        public override List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle)
        {
            if (layout == InvoiceLayout.Net2RetailWithPrices)
            {

                List<Hashtable> invItems = null;

                try
                {
                    iTlog = refBundle.Tlog;

                    // The first label's budget includes the header allowance; it is reset for each
                    // receipt and replaced by maxLabelN after that receipt's first label.
                    int LinesInBody = headerCapital + maxLabel1;
                    WriteTrace(" HeaderCapital ... " + headerCapital + " maxLabel1 ... " + maxLabel1, MsgPrio.None);
                    ArrayList tempBillableItems = (ArrayList)ht["BillableItems"];
                    ArrayList billablesN2R;

                    if (tempBillableItems == null)
                    {
                        WriteTrace(" No billables for this order? " + LinesInBody, MsgPrio.Warning);
                        return null;
                    }

                    ArrayList billablesOrig = tempBillableItems;

                    // Loops once for a normal receipt or twice for split receipts, pass 0 for the
                    // first receipt and pass 1 for the second.
                    int PrintSplitReceipt = 1;
                    if (ReceiptSettingHelper.PrintSplitReceipt)
                    {
                        PrintSplitReceipt = 2;
                    }

                    int pageOffset = 0;
                    int labelCount = 0;
                    for (int x = 0; x < PrintSplitReceipt; x++)
                    {
                        if (ReceiptSettingHelper.PrintSplitReceipt)
                        {
                            ArrayList tmpBillables = new ArrayList();
                            // In split mode each pass keeps the matching ordinary items plus its
                            // own total line, "AmountNonSplit" for the first and "AmountSplit" for
                            // the second; tax items and other total lines are dropped.
                            foreach (BillableItem bi in billablesOrig)
                            {
                                if (!bi.isTaxItem && !bi.isTotalLine)
                                {
                                    if (x == 0 && bi.onFirstReceipt)
                                    {
                                        tmpBillables.Add(bi);
                                    }
                                    else if (x == 1 && !bi.onFirstReceipt)
                                    {
                                        tmpBillables.Add(bi);
                                    }
                                }
                                else
                                {
                                    if (bi.isTotalLine && bi.refName.Equals("AmountNonSplit") && x == 0)
                                        tmpBillables.Add(bi);
                                    else if (bi.isTotalLine && bi.refName.Equals("AmountSplit") && x == 1)
                                        tmpBillables.Add(bi);
                                }
                            }
                            tempBillableItems = tmpBillables;
                        }

                        // A receipt with no items in this pass produces no labels and leaves
                        // pageOffset unchanged.
                        if (tempBillableItems.Count == 0)
                            continue;

                        // The counters restart for each receipt, so page numbers and line budgets
                        // do not carry over from the first receipt.
                        labelCount = 0;
                        LinesInBody = headerCapital + maxLabel1;
                        int billablesCounter = 0;
                        int itemCount = 0;
                        billablesN2R = null;
                        WriteTrace(" Billables Count is ....... " + tempBillableItems.Count, MsgPrio.None);
                        WriteTrace(" Initial LinesInBody available is ... " + LinesInBody, MsgPrio.None);
                        int linewidth = refBundle.MaxTrackWidth;
                        // Only ordinary items get wrapped name lines; tax and total lines keep the
                        // line counts they already had.
                        foreach (BillableItem bi in tempBillableItems)
                        {
                            if (!bi.isTaxItem && !bi.isTotalLine)
                            {
                                string result = bi.fullPrintName;

                                if (bi.serviceLevelText.Length > 0)
                                {
                                    result = bi.serviceLevelText + " - " + result;
                                }
                                bi.itemNameList = refBundle.Lmh.Sanitizer(refBundle.Lmh.LineWrapSplitWord(result, linewidth, refBundle.MaxTrackWidth, 4));
                                // Adds to the BillableItem itself, so the stored line count now
                                // includes the wrapped name lines.
                                bi.totalLines += bi.itemNameList.Count;
                                WriteTrace(" Billables totalLines for " + bi.refName + "is ....... " + bi.totalLines, MsgPrio.Debug2);
                            }
                        }


                        // Loop through the billables creating a new item to print invoice labels and add the hashtable to a list
                        do
                        {
                            // Every label is a fresh copy of all the order's keys except
                            // "BillableItems"; the values are shared with ht, not copied.
                            Hashtable receiptItem = new Hashtable();
                            IDictionaryEnumerator hashEnum = ht.GetEnumerator();

                            // Loop through the list and remove the BillableItems ArrayList
                            while (hashEnum.MoveNext())
                            {
                                if ((string)hashEnum.Key != "BillableItems")
                                {
                                    receiptItem.Add((string)hashEnum.Key, hashEnum.Value);
                                }
                            }

                            // Loop through the billables to create invoice labels
                            itemCount = 0;
                            // Greedy packing where an item is always placed and then the next one
                            // is checked against the budget. With a budget of 10 and items of 4, 5
                            // and 3 lines, the first label takes 4 and 5 (9 lines) and the 3-line
                            // item starts the next label.
                            while (billablesCounter < tempBillableItems.Count)
                            {
                                if (billablesN2R == null)
                                    billablesN2R = new ArrayList();
                                BillableItem bi = (BillableItem)tempBillableItems[billablesCounter];
                                itemCount = itemCount + bi.totalLines;
                                billablesN2R.Add(bi);
                                WriteTrace("added process billable item " + bi.itemNameList[0] + " linesize is: " + bi.totalLines, MsgPrio.None);

                                // Checking here to see if the next receipt line will fit.
                                billablesCounter++;
                                try
                                {
                                    // Reading past the end throws, and the catch treats that as
                                    // the end of the list and closes this label.
                                    BillableItem biTemp = (BillableItem)tempBillableItems[billablesCounter];
                                    if (biTemp.totalLines + itemCount > LinesInBody)
                                    {
                                        WriteTrace("Too many lines - jump to next label ", MsgPrio.None);
                                        break;
                                    }
                                }
                                catch
                                {
                                    // No more billable items.
                                    WriteTrace("No next billable items ", MsgPrio.None);
                                    break;
                                }
                            }

                            WriteTrace("Add label to list. billablesCounter is " + billablesCounter, MsgPrio.None);
                        
                            WriteTrace("add temp to billiableN2R for this label (temp len is " + billablesN2R.Count, MsgPrio.None);
                            if (billablesN2R != null || billablesN2R.Count != 0)
                                receiptItem.Add("BillableItemsN2R", billablesN2R);

                            WriteTrace("Adding " + (int)(LinesInBody - itemCount) + " linefeeds to this label.", MsgPrio.Debug3);
                            // LineFeeds is the unused part of this label's budget, 1 in the 4+5 of
                            // 10 example; it goes negative when one item alone exceeds the budget.
                            receiptItem.Add("LineFeeds", (int)(LinesInBody - itemCount));


                            WriteTrace("LinesInBody is " + LinesInBody + " lineCounter is " + itemCount, MsgPrio.None);
                            if (invItems == null)
                            {
                                invItems = new List<Hashtable>();
                            }
                            invItems.Add(receiptItem);
                            labelCount++;
                            billablesN2R = null;
                            // Every label after the first in this receipt uses the smaller
                            // maxLabelN budget.
                            LinesInBody = maxLabelN;

                            WriteTrace(" switch to maxLabelN: " + maxLabelN, MsgPrio.None);
                            WriteTrace(" LinesInBody: " + LinesInBody + " lineCounter: " + itemCount, MsgPrio.None);
                            WriteTrace(" LineFeeds: " + (int)(LinesInBody - itemCount), MsgPrio.None);
                        } while (billablesCounter < tempBillableItems.Count);

                        string page2of2 = refBundle.Ims.GetTextString("Label.Printer.1of2.2of2");

                        // Add the page count to each label of this receipt
                        for (int y = 0; y < labelCount; y++)
                        {
                            // invItems holds both receipts' labels, so pageOffset skips the first
                            // receipt's labels when numbering the second; page y+1 of labelCount
                            // is joined by the localized text.
                            Hashtable ht2 = invItems[y + pageOffset];
                            ht2.Add("PageCount", ((y + 1).ToString() + " " + page2of2 + " " + labelCount.ToString()));
                        }
                        // With at most two passes, the first receipt's label count is the only
                        // offset the second receipt needs.
                        pageOffset = labelCount;
                    }
                }
                catch (Exception e)
                {
                    WriteTrace("Exception while formatting a Net2Retail receipt: " + e.ToString(), MsgPrio.Warning);
                    // Any failure discards the labels already built, so callers get either the
                    // complete list or null.
                    invItems = null;
                }

                return invItems;
            }
            else
            {
                // Layouts other than Net2RetailWithPrices go to the next formatter, or give null
                // at the end of the chain.
                return ((next != null) ? next.FormatRecieptLabels(ht, headerCapital, maxLabel1, maxLabelN, layout, refBundle) : null);
            }
        }
    }
}
