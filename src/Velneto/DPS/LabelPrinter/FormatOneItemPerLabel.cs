/*
 * Turns an invoice's billable items into a list of label property tables, one label per item, when
 * the layout is OneItemPerLabel, and hands any other layout to the next formatter in the chain.
 * When bundling is on, AttachBundles first folds each configured popup item into the main item it
 * belongs to, so both print on one label. Each label is a shallow clone of the shared invoice
 * table plus its own PageCount, an optional LineFeedsBottom and a BillableItemsOne list. Item
 * names are rewrapped to the track width before their lines are counted.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Collections;
using Velneto.RetailPlatform.Instrumentation;
using Velneto.RetailPlatform.Config;
using Velneto.PM.EnablerManagement;

namespace Velneto.DPS.LabelPrinter
{
    public class  FormatOneItemPerLabel : FormatInvoiceLabelsBase
    {

        /// <summary>
        /// Returns null on any exception or when no formatter in the chain handles the layout. On
        /// this layout the caller's table also loses its BillableItems entry.
        /// </summary>
        public override List<Hashtable> FormatRecieptLabels(Hashtable ht, int headerCapital, int maxLabel1, int maxLabelN, InvoiceLayout layout, IRefBundle refBundle)
        {
            
            if (layout == InvoiceLayout.OneItemPerLabel)
            {
                List<Hashtable> labelSet = new List<Hashtable>();
                try
                {
                    iTlog = refBundle.Tlog;
                    Hashtable WorkingHash = null;
                    ArrayList WorkingBillableItems = null;
                    ArrayList linked_BillableItems = null;

                   

                    // Text placed between the page number and the total in each PageCount value,
                    // giving for example "2 <text> 5".
                    string tempStr = refBundle.Ims.GetTextString("Label.Printer.1of2.2of2");

                    ArrayList billables = ht["BillableItems"] as ArrayList;
                    // The removal changes the caller's table as well, not only the clones made
                    // below.
                    ht.Remove("BillableItems"); //Remove it so that it isn't copied over and over for each label

                    // It counts every entry, tax and total lines included, and the total shown in
                    // PageCount is the full entry count as well.
                    int pageCount = 0; //index for paging info.

                    if (refBundle.BundleItems)
                    {
                        linked_BillableItems = AttachBundles(billables);
                    }
                    else
                    {
                        linked_BillableItems = billables;
                    }

                    //Determine line width capacity
                    int maxLineWidth = refBundle.MaxTrackWidth;
                    // Leaves 5 columns for the price when pricing is on, otherwise 4; a 40-column
                    // track therefore wraps names at 35 or 36 characters.
                    maxLineWidth -= (refBundle.PriceingOn) ? 5 : 4;

                    
                    foreach (BillableItem bi in linked_BillableItems)
                    {
                        ++pageCount;

                        WorkingHash = new Hashtable();
                        // Clone is shallow, so keys added per label stay on the copy, but values
                        // held in ht are shared by every label.
                        WorkingHash = (Hashtable)(ht.Clone());

                        WriteTrace("OneItemPerLabel: Found " + bi.itemNameList[0], MsgPrio.DEBUG_DISPLAY);

                        WorkingHash.Add("PageCount", pageCount.ToString() + " " + tempStr + " " + linked_BillableItems.Count);

                        BillableItem NewBillableItem = null;
                        // Tax and total lines get no label of their own.
                        if (!bi.isTaxItem && !bi.isTotalLine)
                        {
                            int totalLines = 0;
                            // Only the first name entry is wrapped, and the result replaces the
                            // item's own list, so the BillableItem passed in is changed.
                            bi.itemNameList = refBundle.Lmh.LineWrapSplitWord(bi.itemNameList[0], maxLineWidth, refBundle.MaxTrackWidth, 4);
                            totalLines = bi.itemNameList.Count;
                            
                            //Add a barcode line for the item
                            if (bi.barcode != "")
                            {
                                // A barcode takes two label lines.
                                totalLines = totalLines + 2;
                            }

                            //Figure out how many lines for linked items and wrap as before
                            if (bi.linkedItems != null)
                            {
                                WriteTrace("OneItemPerLabel: Found at least 1 linked item.", MsgPrio.DEBUG_DISPLAY);
                                for (int p = 0; p < bi.linkedItems.Count; p++)
                                {
                                    // Each linked item is copied before rewrapping, so the bundle
                                    // entry keeps its original name list.
                                    NewBillableItem = new BillableItem((BillableItem)(bi.linkedItems[p]));
                                    NewBillableItem.itemNameList = refBundle.Lmh.LineWrapSplitWord(((BillableItem)(bi.linkedItems[p])).itemNameList[0], maxLineWidth, refBundle.MaxTrackWidth, 4);
                                    WriteTrace("OneItemPerLabel: link item [" + NewBillableItem.itemNameList[0] + "]", MsgPrio.DEBUG_DISPLAY);
                                    // For example, a linked name that wraps to 2 lines and has a
                                    // barcode adds 4 lines.
                                    totalLines += (NewBillableItem.barcode == "") ? NewBillableItem.itemNameList.Count : NewBillableItem.itemNameList.Count + 2;
                                }
                            }

                            // Feed lines pad the label to full height: with maxLabel1 10,
                            // headerCapital 2 and 5 body lines, 7 feeds are added; a zero or
                            // negative result adds no key.
                            int feedlines = maxLabel1 - totalLines + headerCapital;

                            //Don't add the property if it's not needed
                            if (feedlines > 0)
                            {
                                WorkingHash.Add("LineFeedsBottom", feedlines); 
                            }
                            
                            WorkingBillableItems = new ArrayList();
                            WorkingBillableItems.Add(bi);

                            // After the loop NewBillableItem holds the copy of the last linked
                            // item, and that copy is listed after the main item.
                            if (NewBillableItem != null)
                            {
                                WorkingBillableItems.Add(NewBillableItem);
                            }

                            // The per-label list goes under BillableItemsOne, a key separate from
                            // the BillableItems entry removed earlier.
                            WorkingHash.Add("BillableItemsOne", WorkingBillableItems);

                            labelSet.Add(WorkingHash);
                            WriteTrace("OneItemPerLabel: add [" + bi.itemNameList[0] + "] tax? = " + bi.isTaxItem + ", total? =" + bi.isTotalLine + " on page " + pageCount, MsgPrio.DEBUG_DISPLAY);

                            WorkingHash = null;
                        }
                    }

                    linked_BillableItems = null;
                }
                catch (Exception ex)
                {
                    WriteTrace("Exception occurred while formatting a receipt with one item per label:" + ex.ToString(), MsgPrio.ALWAYS);
                    // A failure on any item discards all labels built so far.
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

        /// <summary>
        /// Determine if any of the items on the receipt have linked items (bundles) if so attach them to the 
        /// main items and remove them from the list. Create a new list of items and return it.
        /// Return a new list with the bundled items removed - the popup items will be attached to the front items.
        /// If 2 items are left - one should be added to the stack of the other.
        /// If 1 - it should keep all of its old info
        /// If 0 - return the original list - nothing should be changed.
        /// </summary>
        private ArrayList AttachBundles(ArrayList billables)
        {
            ArrayList result = new ArrayList();

            // Main refName to the popup refName read from configuration.
            Hashtable matches = new Hashtable();
            // Popup refName to the first main refName that named it; Add throws on a duplicate key
            // and the throw is swallowed, so the first entry wins.
            Hashtable popupmatches = new Hashtable();
            // Trimmed popup refName to the first billable carrying that refName, that is, popups
            // actually present on the invoice.
            Hashtable BillingItems = new Hashtable();

            string popup = "";
            foreach (BillableItem bi in billables)
            {
                // The configuration value stored under the item's refName names the popup bundled
                // with it; a missing entry yields an empty string.
                popup = Cfg.GetString("DPSLabelService\\InvoiceBundles", bi.refName, "");
                WriteTrace("Used " + bi.refName + " as reference and found [" + popup + "]", MsgPrio.DEBUG_DISPLAY);

                popup = popup.Trim();

                if (popup != "")
                {
                    //checks for existance of values before they can be added
                    try { popupmatches.Add(popup, bi.refName); }
                    catch { };
                    try { matches.Add(bi.refName, popup); }
                    catch { };
                } 
            }
            //remove any duplicate links
            foreach (BillableItem bi in billables)
            {
                if (popupmatches[bi.refName] != null)
                {
                    try { BillingItems.Add(bi.refName.Trim(), bi); } catch { };
                }
            }


            // Worked example: configuration maps A to B and billables are [A, B, C]; B is present,
            // so the result is [copy of A with a copy of B linked, copy of C].
            if (BillingItems.Count > 0)
            {
                BillableItem NewBillableItem = null;
                BillableItem LinkedBillableItem = null;
                foreach (BillableItem bi in billables)
                {
                    // Popup items are dropped here; they return either attached to their main item
                    // or in the leftover pass below.
                    if (popupmatches.ContainsKey(bi.refName) == true)
                    {
                        WriteTrace("An item to bundle - skip " + bi.refName, MsgPrio.DEBUG_DISPLAY);
                    }
                    else
                    {
                        if (matches.ContainsKey(bi.refName) == true)
                        {
                            WriteTrace("An item to attach a bundle to " + bi.refName, MsgPrio.DEBUG_DISPLAY);
                            NewBillableItem = new BillableItem(bi);

                            LinkedBillableItem = null;
                            string popupRef = matches[bi.refName] as string;
                            try
                            {
                                LinkedBillableItem = new BillableItem(BillingItems[popupRef] as BillableItem);
                                // Removing the popup lets it attach to one main item only.
                                BillingItems.Remove(popupRef);
                            }
                            catch { };

                            // When the lookup or copy threw, LinkedBillableItem is still null and
                            // the main item goes in without a bundle.
                            if (LinkedBillableItem == null)
                            {
                                result.Add(NewBillableItem);
                                continue;
                            }

                            WriteTrace("... attached " + LinkedBillableItem.refName, MsgPrio.DEBUG_DISPLAY);

                            if (NewBillableItem.linkedItems == null)
                            {
                                NewBillableItem.linkedItems = new List<BillableItem>();
                            }
                            NewBillableItem.linkedItems.Add(LinkedBillableItem);
                            result.Add(NewBillableItem);
                        }
                        else
                        {
                            result.Add(new BillableItem(bi));
                        }
                    }
                }
                // Popups that no main item claimed are appended at the end, in Hashtable
                // enumeration order rather than list order.
                if (BillingItems.Count > 0)
                {
                    foreach (DictionaryEntry entry in BillingItems)
                    {
                        BillableItem bi = entry.Value as BillableItem;
                        result.Add(new BillableItem(bi));
                    }
                }

                if (result.Count > 0)
                {
                    return result;
                }
                else
                {
                    return billables;
                }
            }
            else
            {
                return billables;

            }
        }
    }
}
