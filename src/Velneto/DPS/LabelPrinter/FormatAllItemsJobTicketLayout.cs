/*
 * Splits an order's items across as many tracking labels as the layout helper needs for the
 * AllItemsWithAmountDue layout, and hands other layouts down the chain. The OrderedItemsHash entry
 * is taken out of the input. For each label, a copy of the remaining job data then receives a flat
 * OrderedItems list and a PageCount text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Velneto.RetailPlatform.Instrumentation;

namespace Velneto.DPS.LabelPrinter
{
  /// <summary>
  /// Implements the abstract class FormatTrackingLabelsBase and uses the mediatorHelper
  /// to format the tracking labels.
  /// </summary>
  public class FormatAllItemsJobTicketLayout : FormatTrackingLabelsBase
  {
      /// <summary>
      /// Formats the tracking labels.
      /// </summary>
      /// <param name="allTrackingItems">Hashtable with all tracking items from the job.</param>
      /// <param name="Layout">Type of tracking readable layout.</param>
      /// <param name="refBundle">Shared formatting settings and helpers.</param>
      /// <returns>One hashtable per label, each with its page count.</returns>
      public override List<Hashtable> FormatTrackingLabels(Hashtable allTrackingItems, TickLayout Layout, IRefBundle refBundle)
    {
        if(allTrackingItems == null)
            return null;

        if (Layout == TickLayout.AllItemsWithAmountDue)
        {
            List<Hashtable> Labels = new List<Hashtable>();
        
            if (refBundle.Tlog != null) refBundle.Tlog.WriteTrace("FormatAllItemsJobTicketLayout Make Tracking Labels ------- ", MsgPrio.None);

            Hashtable ht = allTrackingItems["OrderedItemsHash"] as Hashtable;
            List<List<string>> stdTrackingItems = new List<List<string>>();

            if (ht != null)
            {
                refBundle.Lmh.GetAllItems(ref ht, ref stdTrackingItems, refBundle.MaxTrackWidth);
                List<List<List<string>>> trackingItems = null;
                // Each element of trackingItems is one label holding groups of item lines, and the
                // loops below flatten each label's groups into a single list.
                trackingItems = refBundle.Lmh.FormatManyLabelsTrackingItems(ht, refBundle.MaxTrackWidth, refBundle.MaxTrackItems, refBundle.Ims);

                string page2of2 = refBundle.Ims.GetTextString("Label.Printer.1of2.2of2");

                if (trackingItems != null)
                {
                    ArrayList OrderedItem = null;
                    // The hash entry is removed before cloning so no label copy carries it, and
                    // the caller's table loses it too. When the helper returns null, the entry
                    // stays and an empty list is returned.
                    allTrackingItems.Remove("OrderedItemsHash");
                    for (int i = 0; i < trackingItems.Count; i++)
                    {
                        OrderedItem = new ArrayList();
                        // Hashtable.Clone is shallow, so labels share the values of the job
                        // entries while each has its own OrderedItems and PageCount keys. Add
                        // throws if the input already holds either key.
                        Hashtable printHashold = allTrackingItems.Clone() as Hashtable;

                        for (int j = 0; j < trackingItems[i].Count; j++)
                        {
                            for (int k = 0; k < trackingItems[i][j].Count; k++)
                            {
                                OrderedItem.Add(trackingItems[i][j][k]);
                            }
                        }

                        printHashold.Add("OrderedItems", OrderedItem);
                        // Example: with three labels, the second label gets "2 " + the 1of2/2of2
                        // text + " 3".
                        printHashold.Add("PageCount", ((i + 1).ToString() + " " + page2of2 + " " + trackingItems.Count.ToString()));
                        Labels.Add(printHashold);
                    }
                }
            }
            else if (refBundle.Tlog != null) refBundle.Tlog.WriteTrace("FormatAllItemsJobTicketLayout No items has were found?", MsgPrio.Warning);

            // null is returned only for a null input; a missing item hash gives an empty list.
            return (Labels);
        }
        else
            return ((this.next != null) ? this.next.FormatTrackingLabels(allTrackingItems, Layout, refBundle) : null);
    }
  }
}
