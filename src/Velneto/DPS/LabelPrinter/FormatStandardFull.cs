/*
 * Packs an invoice's billable items onto as many labels as needed when the layout is StandardFull,
 * and passes any other layout to the next formatter in the chain. Each item's name is wrapped and
 * its line count added to totalLines. Items are then taken in order and placed on a label until
 * the next one would overflow the label's body lines. The first label of a set has headerCapital
 * plus maxLabel1 lines, later ones maxLabelN. With split receipts on, items are divided into two
 * sets that are paginated and numbered separately, and each label carries the invoice's other
 * entries plus PageCount and LineFeedsBottom.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;
using Velneto.PM.AppObjects;

namespace Velneto.DPS.LabelPrinter
{
    public class FormatStandardFull : FormatInvoiceLabelsBase
    {
        /// <summary>
        /// Returns null when the table has no BillableItems list, when an exception occurs, when no
        /// set has any items, or when no formatter in the chain handles the layout.
        /// </summary>
        public override List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle)
        {
            if (layout == InvoiceLayout.StandardFull)
            {
                List<Hashtable> labelSet = null;
                try
                {

                    WriteTrace(" START -------------------------- StandardFull ", MsgPrio.DEBUG_TRACE);

                    iTlog = refBundle.Tlog;
                    int LinesInBody = headerCapital + maxLabel1;
                    WriteTrace(" HeaderCapital ... " + headerCapital + " maxLabel1 ... " + maxLabel1, MsgPrio.DEBUG_TRACE);

                    ArrayList billables = (ArrayList)ht["BillableItems"];

                    if (billables == null)
                    {
                        WriteTrace(" No billables for this order? " + LinesInBody, MsgPrio.ALWAYS);
                        return null;
                    }

                    ArrayList printBillables = billables;


                    int splitCounter = 0;
                    // Split receipts run the packing twice over disjoint subsets; otherwise it
                    // runs once over the whole list.
                    int loops = ReceiptSettingHelper.PrintSplitReceipt ? 2 : 1;

                    for (int split = 0; split < loops; ++split)
                    {
                        if (ReceiptSettingHelper.PrintSplitReceipt)
                        {
                            ArrayList temp = new ArrayList();
                            foreach (BillableItem billable in billables)
                            {
                                //Don't do this for tax or total items. 
                                if ((!billable.isTaxItem && !billable.isTotalLine)) 
                                {
                                    // Pass 0 takes items flagged onFirstReceipt, and pass 1 takes
                                    // the rest.
                                    if ((split == 0 && billable.onFirstReceipt) || (split == 1 && !billable.onFirstReceipt)) 
                                    {
                                        temp.Add(billable);
                                    }
                                }
                                else if (billable.isTotalLine && billable.refName.Equals("AmountNonSplit") && split == 0) 
                                {
                                    // AmountNonSplit closes the first receipt and AmountSplit the
                                    // second; other total lines and every tax line are left out in
                                    // split mode.
                                    temp.Add(billable);
                                }
                                else if (billable.isTotalLine && billable.refName.Equals("AmountSplit") && split == 1)
                                {
                                    temp.Add(billable);
                                }
                            }

                            printBillables = temp;
                        }

                        if (printBillables.Count == 0)
                            continue; //Probably don't need to print any labels for this loop for the split receipt

                        // Each pass starts with the larger first-label capacity.
                        LinesInBody = headerCapital + maxLabel1;
                        int labelsInThisSet = 0;
                        int billablesCounter = 0;
                        int lineCounter;
                        ArrayList temp2 = null;

                        WriteTrace(" Billables Count is ....... " + printBillables.Count, MsgPrio.DEBUG_TRACE);
                        WriteTrace(" Initial LinesInBody available is ... " + LinesInBody, MsgPrio.DEBUG_TRACE);

                        int maxLineWidth = refBundle.MaxTrackWidth;
                        // Reserves 10 columns when pricing is on, 5 otherwise.
                        maxLineWidth -= (refBundle.PriceingOn) ? 10 : 5;

                        //Determine sizes of standard items
                        foreach (BillableItem bi in printBillables)
                        {
                            // Tax and total lines keep whatever totalLines value they already
                            // carry.
                            if (!bi.isTaxItem && !bi.isTotalLine)
                            {
                                string temp = bi.fullPrintName;
                                //Add the service level as a prefix
                                if (bi.serviceLevelText.Length > 0)
                                {
                                    // A service level S and a name N print as "S - N" before
                                    // wrapping.
                                    temp = bi.serviceLevelText + " - " + temp;
                                }
                                bi.itemNameList = refBundle.Lmh.Sanitizer(refBundle.Lmh.LineWrapSplitWord(temp, maxLineWidth, refBundle.MaxTrackWidth, 4));
                                // The count is added to totalLines rather than assigned, so any
                                // count the item already carried is kept.
                                bi.totalLines += bi.itemNameList.Count;

                                WriteTrace(" Billables totalLines for " + bi.refName + "is ....... " + bi.totalLines, MsgPrio.DEBUG_DISPLAY);
                            }
                        }

                        do
                        {
                            Hashtable temphash = new Hashtable();
                            // Each label gets a fresh table holding every invoice entry except
                            // BillableItems, which is replaced by that label's share.
                            IDictionaryEnumerator enumerator = ht.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                if (((string)enumerator.Key) != "BillableItems")
                                {
                                    temphash.Add((string)enumerator.Key, enumerator.Value);
                                }
                            }

                            maxLineWidth = refBundle.MaxTrackWidth;
                            maxLineWidth -= (refBundle.PriceingOn) ? 10 : 5;

                            lineCounter = 0;

                            // An item is placed before the fit check, so every label holds at
                            // least one item even when that item alone exceeds LinesInBody.
                            while (billablesCounter < printBillables.Count)
                            {
                                if (temp2 == null)
                                {
                                    temp2 = new ArrayList();
                                }
                                BillableItem bi = (BillableItem)printBillables[billablesCounter];
                                lineCounter = lineCounter + bi.totalLines;
                                temp2.Add(bi);
                                WriteTrace("added process billable item " + bi.itemNameList[0] + " linesize is: " + bi.totalLines, MsgPrio.DEBUG_TRACE);
                                WriteTrace("Full Print Name: " + bi.fullPrintName, MsgPrio.DEBUG_TRACE);

                                billablesCounter++;
                                try
                                {
                                    //Check whether the next item still fits, if not then split to next page
                                    BillableItem nextbi = (BillableItem)printBillables[billablesCounter];
                                    // With LinesInBody 10 and items of 4, 5 and 3 lines, 4+5=9
                                    // fits but 9+3=12 does not, so the third item starts the next
                                    // label.
                                    if ((nextbi.totalLines + lineCounter) > LinesInBody) //Not enough room, then split to next label
                                    {
                                        WriteTrace("Too many lines - next= " + nextbi.totalLines + " jump to next label ", MsgPrio.DEBUG_TRACE);
                                        break;
                                    }
                                }
                                catch
                                {
                                    WriteTrace("No next billable items ", MsgPrio.DEBUG_TRACE);
                                    break;
                                }
                            }

                            WriteTrace("Add label to list. billablesCounter is " + billablesCounter, MsgPrio.DEBUG_TRACE);
                            WriteTrace("add temp to BillableItems for this label (temp len is " + temp2.Count, MsgPrio.DEBUG_TRACE);
                            if (temp2 != null && temp2.Count != 0)
                            {
                                temphash.Add("BillableItems", temp2);
                            }


                            WriteTrace("Adding " + (LinesInBody - lineCounter) + " LineFeedsBottom to this label.", MsgPrio.DEBUG_TRACE_HIGH_LEVEL);
                            // This can be negative when a single item is taller than the label.
                            temphash.Add("LineFeedsBottom", (LinesInBody - lineCounter));
                            WriteTrace("LinesInBody is " + LinesInBody + " lineCounter is " + lineCounter, MsgPrio.DEBUG_TRACE);

                            if (labelSet == null)
                            {
                                labelSet = new List<Hashtable>();
                            }

                            labelSet.Add(temphash);

                            labelsInThisSet++;
                            temp2 = null;
                            // Labels after the first in a set use maxLabelN.
                            LinesInBody = maxLabelN;
                            WriteTrace(" switch to maxLabelN: " + maxLabelN, MsgPrio.DEBUG_TRACE);
                            WriteTrace(" LinesInBody: " + LinesInBody + " lineCounter: " + lineCounter, MsgPrio.DEBUG_TRACE);
                            WriteTrace(" LineFeeds: " + (LinesInBody - lineCounter), MsgPrio.DEBUG_TRACE);
                        } while (billablesCounter < printBillables.Count);

                        string str = refBundle.Ims.GetTextString("Label.Printer.1of2.2of2");
                        for (int i = 0; i < labelsInThisSet; i++)
                        {
                            // labelSet holds both passes, so pass 1 is offset by the first pass's
                            // label count and numbers only its own labels, for example "1 <text>
                            // 2".
                            Hashtable temphash = labelSet[splitCounter + i];
                            temphash.Add("PageCount", ((i + 1).ToString() + " " + str + " " + labelsInThisSet.ToString()));
                        }
                        // splitCounter is read only by the second pass, so assigning the count
                        // rather than adding it is enough.
                        splitCounter = labelsInThisSet;
                    }
                    WriteTrace(" END -------------------------- StandardFull ", MsgPrio.DEBUG_TRACE);
                }
                catch (Exception ex)
                {
                    WriteTrace("Exception occurred while formatting a standard receipt:" + ex.ToString(), MsgPrio.ALWAYS);
                    // Any failure discards every label built so far.
                    labelSet = null;
                }
                return labelSet;
            }
            else
            {
                // Other layouts pass down the chain unchanged; null means no formatter took the
                // layout.
                if (next != null)
                {
                    return next.FormatRecieptLabels(ht, headerCapital, maxLabel1, maxLabelN, layout, refBundle);
                }
                else
                {
                    return null;
                }
            }
        }
    }
}
